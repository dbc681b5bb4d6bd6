/*
 * Reads one entry of a zip archive on disk and returns its whole text, decoded as UTF-8.
 */
using System;
using System.IO;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;

namespace ICD10_Services {
    public class ICD10ContentReader {
        public static string readFromICD10Content(string icd10filepath, string relativeFilePath) {
            // The using blocks close the entry stream, the archive and the file before the text is
            // returned.
            using (FileStream fs = new FileStream(icd10filepath, FileMode.Open, FileAccess.Read))
            using (ZipFile zf = new ZipFile(fs)) {
                ZipEntry zipEntry = zf.GetEntry(relativeFilePath);
                // A missing entry raises ArgumentException, with the entry path passed as the
                // parameter name.
                if (zipEntry == null) {
                    throw new ArgumentException("not found in Zip", relativeFilePath);
                }
                using (Stream zipStream = zf.GetInputStream(zipEntry))
                using (StreamReader sr = new StreamReader(zipStream, Encoding.UTF8)) {
                    return sr.ReadToEnd();
                }
            }
        }
    }
}
