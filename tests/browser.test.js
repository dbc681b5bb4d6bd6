// Moving around in headless Chromium against the started example host: links, Up, Back, Forward and Home, by the page method
// where the part provides to nobody, and by loading the page again where it provides.
const test = require('node:test');
const assert = require('node:assert');
const { chromium } = require('playwright-core');

const BASE = `http://127.0.0.1:${process.env.PORT || 8080}`;

async function walk(path, check) {
    const browser = await chromium.launch({ executablePath: '/usr/bin/chromium', args: ['--no-sandbox', '--disable-gpu'] });
    try {
        const page = await browser.newPage();
        const shows = (text) => page.locator('.htmlcontent h1', { hasText: text }).waitFor({ timeout: 10000 });
        const follow = (text) => page.click(`.htmlcontent a:has-text("${text}")`);
        await page.goto(BASE + path);
        await shows('ICD-10-GM');
        await follow('Kapitel I'); await shows('Kapitel I');
        await follow('A00-A09'); await shows('A00-A09');
        await follow('A00 Cholera'); await shows('A00 Cholera');
        await page.click('.icd10_up_button'); await shows('A00-A09');
        await page.click('.icd10_backward_button'); await shows('A00 Cholera');
        await page.click('.icd10_forward_button'); await shows('A00-A09');
        await page.click('.icd10_home_button'); await shows('ICD-10-GM');
        await follow('Kapitel I'); await shows('Kapitel I');
        await check(page);
    } finally {
        await browser.close();
    }
}

test('moving around without a reload where the part provides to nobody; a postback keeps the page', () =>
    walk('/Part.aspx', async (page) => {
        assert.equal(page.url(), BASE + '/Part.aspx');
        await Promise.all([page.waitForEvent('load'), page.evaluate(() => document.forms[0].submit())]);
        assert.match(await page.textContent('.htmlcontent h1'), /^Kapitel I/);
    }));

test('moving around by reloading where the part provides, so that the consumer follows', () =>
    walk('/Default.aspx', async (page) => {
        assert.equal(page.url(), BASE + '/Default.aspx?file=ICD-10%2FA%2FA00-B99.html');
        assert.equal(await page.textContent('.received dd'), 'http://ontology.example/ontologies/ICD-10_2012-09-21#A00-B99');
    }));
