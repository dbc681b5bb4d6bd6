/*
 * Checks ICD10_Services against the shipped archive and the stub's term data: a page read from the
 * archive is wrapped in the navigation bar with an up button only when its term's parent has a
 * uri, parent lookups use the named store or else the first one, and a missing archive entry
 * throws with the entry's path as the parameter name.
 */
using System;
using System.IO;
using ICD10_Services;
using Xunit;

namespace ICD10.Tests
{
    // ICD10_Services reading the shipped archive and the stand-in's term data.
    public class ServicesTests
    {
        const string NS = "http://ontology.example/ontologies/ICD-10_2012-09-21#";
        const string SECOND_STORE = "5e0a6c1e-3c1d-4a8e-9d2b-000000000002";
        static readonly string ANY_STORE = Guid.Empty.ToString();

        [Fact]
        public void ReadHTMLContentWrapsThePageInTheBarWithUpOnlyWhenTheParentHasAUri()
        {
            string page = ICD10ServiceMain.readHTMLContent(ANY_STORE, "ICD-10/A/A00.html", NS + "A00");
            Assert.StartsWith("<div class=\"htmlcontent\"><div class=\"icd10_navigationBar\"><a title=\"Home\">", page);
            // The up link is relative to the archive's ICD-10 folder, so A00's parent A00-A09
            // appears as A/A00-A09.html.
            Assert.Contains("<div class=\"icd10_up_button\" href=\"A/A00-A09.html\"></div></a></div><h1>A00 Cholera</h1>", page);

            string chapter = ICD10ServiceMain.readHTMLContent(ANY_STORE, "ICD-10/A/A00-B99.html", NS + "A00-B99");
            Assert.Contains("infektiöse", chapter);
            // A00-B99 is a chapter whose term has no parent uri, so the bar has no up button.
            Assert.DoesNotContain("icd10_up_button", chapter);
        }

        [Fact]
        public void GetParentUriLooksInTheStoreNamedElseTheFirst()
        {
            Assert.Null(TermTools.getParentUri(SECOND_STORE, ""));
            Assert.Equal(NS + "U00-U99", TermTools.getParentUri(SECOND_STORE, NS + "U07"));
            Assert.Equal(NS + "A00-A09", TermTools.getParentUri("no such store", NS + "A01"));
            // U07 is only in the second store, and a store id that names none falls back to the
            // first store, where no parent is found.
            Assert.Null(TermTools.getParentUri(ANY_STORE, NS + "U07"));
            // A top-level term such as U00-U99 has no parent, so the result is null rather than an
            // empty string.
            Assert.Null(TermTools.getParentUri(SECOND_STORE, NS + "U00-U99"));
        }

        [Fact]
        public void AMissingEntryNamesTheFile()
        {
            string zip = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TEMPLATE/FEATURES/ICD10_ICD10/ICD10Content/ICD_10.ZIP");
            ArgumentException e = Assert.Throws<ArgumentException>(() => ICD10ContentReader.readFromICD10Content(zip, "ICD-10/U/U07.html"));
            Assert.Equal("ICD-10/U/U07.html", e.ParamName);
        }
    }
}
