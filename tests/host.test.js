// The web part, its pages and the page method over HTTP against the started example host (stubs/host.sh start).
const test = require('node:test');
const assert = require('node:assert');

const BASE = `http://127.0.0.1:${process.env.PORT || 8080}`;
const NS = 'http://ontology.example/ontologies/ICD-10_2012-09-21#';
const get = async (path) => (await fetch(BASE + path)).text();

// Posts the page's form back with its hidden fields and the given fields.
async function postBack(path, page, fields) {
    const form = new URLSearchParams();
    for (const [, name, value] of page.matchAll(/<input type="hidden" name="([^"]+)" id="[^"]*" value="([^"]*)"/g)) form.set(name, value);
    for (const name in fields) form.set(name, fields[name]);
    return (await fetch(BASE + path, { method: 'POST', body: form })).text();
}

test('the start page with its navigation bar', async () => {
    const page = await get('/Part.aspx');
    assert.match(page, /<div class="icd10_navigationBar"><a title="Home"><div class="icd10_home_button"><\/div><\/a><a title="Zurück">.*<\/div><h1>ICD-10-GM<\/h1>/);
    assert.match(page, /<script src="\/~\/_layouts\/ICD10\/Scripts\/ICD10.js"/);
    assert.match(page, /<link href="http:\/\/127.0.0.1:\d+\/_layouts\/ICD10\/Css\/icd10.css" rel="stylesheet" \/>/);
});

test('a page by link, with the Up button to its parent; an unknown file shows the error', async () => {
    const page = await get('/Part.aspx?file=ICD-10/A/A00.html');
    assert.match(page, /<div class="icd10_up_button" href="A\/A00-A09.html"><\/div><\/a><\/div><h1>A00 Cholera<\/h1>/);
    assert.match(page, /value="ICD-10\/A\/A00.html"/);
    assert.match(await get('/Part.aspx?file=ICD-10/X/X99.html'), /Could not read 'ICD-10\/X\/X99.html'. Exception occured: not found in Zip\s*Parameter name: ICD-10\/X\/X99.html/);
});

test('a term chosen in the tree opens its page; one without a page can not be opened; an ICD10 provider breaks nothing', async () => {
    const page = await get('/Default.aspx?term=5e0a6c1e-3c1d-4a8e-9d2b-000000000104');
    assert.match(page, /<h1>A01 Typhus abdominalis und Paratyphus<\/h1>/);
    assert.match(await get('/Default.aspx?term=5e0a6c1e-3c1d-4a8e-9d2b-000000000201'), /Can not open: http:\/\/ontology.example\/ontologies\/ICD-10_2012-09-21#U07/);
    assert.match(await get('/Pair.aspx?file=ICD-10/A/A00.html'), /<h1>A00 Cholera<\/h1>.*<h1>A00 Cholera<\/h1>/s);
});

test('the tree is handed the URI of the page shown', async () => {
    assert.match(await get('/Default.aspx?file=ICD-10/A/A00-A09.html'), new RegExp(`<dt>TermNode.URI</dt><dd>${NS}A00-A09</dd>`));
});

test('Apply in the tool pane puts the variable name on the part, and the provided key follows it', async () => {
    const page = await get('/ToolPane.aspx');
    const input = page.match(/name="([^"]+)" id='grasp_treeviewdetails_webpart_filter_variable_name' value="TermNode"/)[1];
    const applied = await postBack('/ToolPane.aspx', page, { [input]: 'Diagnose', Apply: 'Apply' });
    assert.match(applied, /id='grasp_treeviewdetails_webpart_filter_variable_name' value="Diagnose"/);
    assert.match(applied, /<dt>Diagnose.URI<\/dt>/);
});

test('the page method answers a page with its bar as {"d": …}, and an error for an unknown file', async () => {
    const call = (file, uri) => fetch(BASE + '/_layouts/ICD10/ICD10_Ajax.aspx/getICD10Content', {
        method: 'POST', headers: { 'Content-Type': 'application/json; charset=utf-8' },
        body: JSON.stringify({ termstoreId: '00000000-0000-0000-0000-000000000000', file, uri }),
    });
    const answer = await (await call('ICD-10/A/A01.html', NS + 'A01')).json();
    assert.match(answer.d, /^<div class="htmlcontent"><div class="icd10_navigationBar">.*href="A\/A00-A09.html".*<h1>A01 /);
    const error = await call('ICD-10/A/A99.html', NS + 'A99');
    assert.equal(error.status, 500);
    assert.match((await error.json()).Message, /not found in Zip/);
});

test('the term stores are listed, and the chosen one is named after the postback', async () => {
    const page = await get('/_layouts/InstallICD10Termset.aspx');
    assert.match(page, /<option selected="selected" value="ICD-10 GM">ICD-10 GM<\/option>\s*<option value="Zusatzkennzeichen">/);
    const chosen = await postBack('/_layouts/InstallICD10Termset.aspx', page, { __EVENTTARGET: 'Termstores', Termstores: 'Zusatzkennzeichen' });
    assert.match(chosen, /<span id="TermstoreName">Zusatzkennzeichen<\/span>/);
});
