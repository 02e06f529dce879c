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

    def test_job3_edit_lists_and_cancel(self):
        browser = Browser()
        browser.post({}, 'Edit')
        self.assertEqual(browser.select('DropDownList1')[1:], ('India', ['India', 'USA']))
        self.assertEqual(browser.select('DropDownList2')[1:], ('Gujarat', ['Gujarat', 'Maharashtra']))
        self.assertEqual(browser.select('DropDownList3')[1:], ('Surat', ['Surat', 'Ahmedabad']))
        self.assertIn('value="Male" checked', browser.page)
        browser.post({'DropDownList1': '2'}, target='DropDownList1')
        self.assertEqual(browser.select('DropDownList2')[2], ['Texas', 'California'])
        self.assertEqual(browser.select('DropDownList3')[2], ['Houston', 'Dallas'])
        browser.post({}, 'Cancel')
        self.assertIn('Country: India', browser.page)

    def test_job4_update_profile_and_image(self):
        browser = Browser()
        browser.post({}, 'Edit')
        browser.post({'DropDownList1': '2'}, target='DropDownList1')
        browser.post({'DropDownList2': '4'}, target='DropDownList2')
        self.assertEqual(browser.select('DropDownList3')[2], ['Los Angeles', 'San Diego'])
        browser.post({'TextBox5': 'abc'}, 'Update')
        self.assertIn("alert('Enter Correct Details')", browser.page)
        browser.post({'TextBox1': 'Asha', 'RadioButtonList1': 'Female', 'TextBox3': '1991-02-03', 'TextBox4': '5 Ocean Ave', 'DropDownList3': '8',
                      'TextBox5': '92101', 'TextBox6': '6195550100', 'TextBox7': 'asha@example.com'}, 'Update', ('me.png', b'png bytes'))
        for value in ('Asha Patel', 'Female', '1991-02-03', '5 Ocean Ave', 'San Diego', 'California', 'USA', '92101', '6195550100', 'asha@example.com'):
            self.assertIn(value, browser.page)
        image = re.search(r'src="(\.\./images/user/[^"]+\.png)"', browser.page).group(1)
        self.assertEqual(browser.opener.open(urllib.parse.urljoin(URL, image)).read(), b'png bytes')
        browser.post({}, 'Edit')
        browser.post({}, 'Update', ('notes.txt', b'text'))
        self.assertIn(image, browser.page)

    def test_job5_change_password(self):
        browser = Browser()
        browser.post({'TextBox8': 'wrong', 'TextBox9': 'secret'}, 'Change')
        self.assertIn("alert('Enter Correct Old Password')", browser.page)
        browser.post({'TextBox8': 'buyer', 'TextBox9': 'secret'}, 'Change')
        self.assertIn("alert('Password Successfully Changed')", browser.page)
        self.assertNotEqual(Browser('buyer').url, URL)
        self.assertEqual(Browser('secret').url, URL)


if __name__ == '__main__':
    unittest.main()
