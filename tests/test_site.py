import html, http.cookiejar, re, unittest, urllib.request

URL = 'http://127.0.0.1:8080/Buyer/Default.aspx'


class Browser:
    def __init__(self, password='buyer'):
        self.opener = urllib.request.build_opener(urllib.request.HTTPCookieProcessor(http.cookiejar.CookieJar()))
        self.url = URL
        self.open()
        if password:
            self.post({'TextBox1': 'buyer', 'TextBox2': password}, 'Login')

    def open(self, data=None, headers={}):
        response = self.opener.open(urllib.request.Request(self.url, data, headers))
        self.url, self.page = response.geturl(), response.read().decode()

    def name(self, suffix):
        return re.search(r'name="([^"]*%s)"' % suffix, self.page).group(1)

    def select(self, suffix):
        options = re.search(r'name="[^"]*%s"[^>]*>(.*?)</select>' % suffix, self.page, re.S).group(1)
        options = re.findall(r'<option (selected="selected" )?value="([^"]*)">([^<]*)<', options)
        return next((o for o in options if o[0]), options[0])[1:] + ([o[2] for o in options],)

    def post(self, changes, button=None, upload=('', b''), target=''):
        fields = {}
        for tag in re.findall(r'<input [^>]*>', self.page):
            a = dict(re.findall(r'(\w+)="([^"]*)"', tag))
            if a['type'] in ('hidden', 'text', 'password') or 'checked' in a or a.get('value') == button:
                fields[a['name']] = html.unescape(a.get('value', ''))
        for name in re.findall(r'<select name="([^"]*)"', self.page):
            fields[name] = self.select(re.escape(name))[0]
        fields.update({self.name(k): v for k, v in changes.items()}, __EVENTTARGET=target and self.name(target))
        parts = [('name="%s"' % k, v.encode()) for k, v in fields.items()]
        if 'type="file"' in self.page:
            parts.append(('name="%s"; filename="%s"' % (self.name('FileUpload1'), upload[0]), upload[1]))
        body = b''.join(b'--DreamHouse\r\nContent-Disposition: form-data; %s\r\n\r\n%s\r\n' % (d.encode(), v) for d, v in parts)
        self.open(body + b'--DreamHouse--\r\n', {'Content-Type': 'multipart/form-data; boundary=DreamHouse'})


class DreamHouseTest(unittest.TestCase):
    def test_job1_sign_in_gate(self):
        browser = Browser(None)
        self.assertTrue(browser.url.endswith('/Visitor/DreamHouse.aspx'))
        browser.post({'TextBox1': 'buyer', 'TextBox2': 'wrong'}, 'Login')
        self.assertIn('Wrong user name or password', browser.page)
        browser.post({'TextBox1': 'buyer', 'TextBox2': 'buyer'}, 'Login')
        self.assertEqual(browser.url, URL)

    def test_job2_view_profile(self):
        page = Browser().page
        for value in ('default.png', 'Ravi Patel', 'Male', '1990-05-14', '12 Ring Road', 'Surat', 'Gujarat', 'India', '395001', '9876543210', 'ravi@example.com', 'Edit'):
            self.assertIn(value, page)


if __name__ == '__main__':
    unittest.main()
