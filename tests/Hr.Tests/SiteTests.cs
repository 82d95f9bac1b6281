/*
 * Tests the job site through HTTP with Browser objects, each holding its own session: it
 * registers, logs in, fills pages and pages through grids. Register posts the start page's form
 * and leaves the browser logged in. Admin keeps one manager session for the whole class. PageTo
 * follows a grid's ">" pager link, posting back as the page's script would, until some text
 * appears. CheckAllAndDelete builds on PageTo to check every box and then post only one row as
 * checked. Some tests also seed rows directly through the My data classes, so the pages must show
 * what those classes write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NUnit.Framework;

namespace Hr.Tests
{
	// The job site through HTTP, as started by run.sh (nginx, fastcgi-mono-server4, the stand-in).
	public class SiteTests
	{
		/// <summary>
		/// Same scheme as the data tests: a run-wide counter plus the tick remainder.
		/// </summary>
		static int serial;

		static string Unique(string prefix)
		{
			return prefix + (++serial) + DateTime.Now.Ticks % 100000;
		}

		/// <summary>
		/// Alternate arguments are a field name and its value; a later duplicate name overwrites
		/// the earlier one.
		/// </summary>
		static Dictionary<string, string> Fields(params string[] pairs)
		{
			var d = new Dictionary<string, string>();
			for (int i = 0; i < pairs.Length; i += 2)
				d[pairs[i]] = pairs[i + 1];
			return d;
		}

		// Registers through the start page; the browser is then logged in.
		static Browser Register(string kind, string name)
		{
			var b = new Browser();
			b.Get("Login.aspx");
			// A successful registration lands on the user's info page, which the tests check
			// through Url.
			b.Click("btn_Register", Fields("rbl_Kind", kind, "tb_Name", name, "tb_Password", "pw", "tb_Mail", name + "@x"));
			return b;
		}

		/// <summary>
		/// Created once and shared by every test in the class.
		/// </summary>
		static Browser admin;

		// The Manager of Web.config.
		static Browser Admin()
		{
			if (admin == null)
			{
				admin = Register("Person", "admin");
				// If "admin" already exists, the registration stays on the start page, and the
				// browser logs in instead.
				if (!admin.Url.EndsWith("PersonBaseInfo.aspx"))
					admin.Click("btn_Login", Fields("rbl_Kind", "Person", "tb_Name", "admin", "tb_Password", "pw"));
			}
			return admin;
		}

		// Pages through a grid (its ">" pager link) to the page that shows text.
		static void PageTo(Browser b, string text)
		{
			while (!b.Html.Contains(text))
			{
				// The pager link's text is the HTML-escaped ">", and its __doPostBack target sits
				// between the encoded quotes &#39;; group 1 captures that target.
				Match next = Regex.Match(b.Html, "__doPostBack\\(&#39;([^&]*)&#39;[^>]*>&gt;</a>");
				Assert.IsTrue(next.Success, text + " is on no page");
				// Posts the target as __EVENTTARGET, the way the pager's script posts back; the
				// loop fails once no ">" link is left.
				b.Click(null, Fields("__EVENTTARGET", next.Groups[1].Value, "__EVENTARGUMENT", ""));
			}
		}

		// Check-all, then delete only the row showing text.
		static void CheckAllAndDelete(Browser b, string text)
		{
			PageTo(b, text);
			b.Click("全选");
			MatchCollection boxes = Regex.Matches(b.Html, "<input[^>]*name=\"([^\"]*CheckBox1)\"[^>]*>");
			Assert.Greater(boxes.Count, 0);
			var keep = new Dictionary<string, string>();
			foreach (Match box in boxes)
			{
				// After check-all every box must be rendered checked.
				StringAssert.Contains("checked", box.Value);
				// Every box is sent with a null value, and only the row holding text is set to
				// "on" below.
				keep[box.Groups[1].Value] = null;
			}
			// The tempered (?!</tr>) groups keep the match inside one table row, so the box found
			// sits in the same row as ">text<"; Singleline lets "." cross line breaks.
			Match row = Regex.Match(b.Html, "<tr>(?:(?!</tr>).)*name=\"([^\"]*CheckBox1)\"(?:(?!</tr>).)*>" + Regex.Escape(text) + "<", RegexOptions.Singleline);
			keep[row.Groups[1].Value] = "on";
			b.Click("删除", keep);
		}

		[Test]
		public void UsersRegisterAndLogIn()
		{
			string name = Unique("Web"), firm = Unique("WebCo");
			StringAssert.EndsWith("PersonBaseInfo.aspx", Register("Person", name).Url);
			StringAssert.EndsWith("CompanyBaseInfo.aspx", Register("Company", firm).Url);

			var b = new Browser();
			b.Get("Login.aspx");
			// Registering a taken name stays on the page with a message.
			b.Click("btn_Register", Fields("rbl_Kind", "Person", "tb_Name", name, "tb_Password", "pw"));
			Assert.AreEqual("This name was registered!", b.Text("lblInfo"));
			b.Click("btn_Login", Fields("rbl_Kind", "Person", "tb_Name", name, "tb_Password", "bad"));
			Assert.AreEqual("Login failed!", b.Text("lblInfo"));
			// The same name and password fail as a company, since the two kinds log in separately.
			b.Click("btn_Login", Fields("rbl_Kind", "Company", "tb_Name", name, "tb_Password", "pw"));
			Assert.AreEqual("Login failed!", b.Text("lblInfo"));
			b.Click("btn_Login", Fields("rbl_Kind", "Company", "tb_Name", firm, "tb_Password", "pw"));
			StringAssert.EndsWith("CompanyBaseInfo.aspx", b.Url);
		}

		[Test]
		public void SeekerPagesSaveShowAndReset()
		{
			Browser b = Register("Person", Unique("Seeker"));
			// btn_Replay saves the form; reloading the page shows the stored value.
			b.Click("btn_Replay", Fields("tb_Name", "李四", "tb_Sex", "女", "tb_Email", "l@s", "tb_Phone", "1", "tb_Address", "路", "tb_AddrNum", "2"));
			b.Get("PersonBaseInfo.aspx");
			Assert.AreEqual("李四", b.Text("tb_Name"));
			// Reset empties the fields, and Show loads them again from storage.
			b.Click("btn_Reset");
			Assert.AreEqual("", b.Text("tb_Name"));
			b.Click("btn_Show");
			Assert.AreEqual("女", b.Text("tb_Sex"));

			b.Get("Resume.aspx");
			b.Click("btn_Replay", Fields("tb_Education", "硕士", "tb_Strong", "写作", "tb_Experience", "三年\n两家公司", "tb_Introduction", "你好"));
			b.Get("Resume.aspx");
			// A line break in multi-line text survives the round trip.
			Assert.AreEqual("三年\n两家公司", b.Text("tb_Experience"));

			b.Get("Career.aspx");
			b.Click("btn_Replay", Fields("tb_Type", "兼职", "tb_WorkPosition", "编辑", "tb_WorkCity", "广州", "tb_Wage", "5k", "tb_Other", ""));
			b.Get("Career.aspx");
			Assert.AreEqual("编辑", b.Text("tb_WorkPosition"));
			// A new career starts with 0 looks and today's publish time.
			Assert.AreEqual("0", b.Text("tb_LookTimes"));
			Assert.AreEqual(DateTime.Today, DateTime.Parse(b.Text("tb_PublicTime")).Date);
		}

		[Test]
		public void CompanyPagesSaveShowAndReset()
		{
			Browser b = Register("Company", Unique("Corp"));
			b.Click("btn_Replay", Fields("tb_CompanyName", "大公司", "tb_Vocation", "制造", "tb_Email", "c@x", "tb_Phone", "1", "tb_Address", "路", "tb_AddrNum", "2"));
			b.Get("CompanyBaseInfo.aspx");
			Assert.AreEqual("大公司", b.Text("tb_CompanyName"));
			b.Click("btn_Reset");
			Assert.AreEqual("", b.Text("tb_Vocation"));
			b.Click("btn_Show");
			Assert.AreEqual("制造", b.Text("tb_Vocation"));

			b.Get("CompanyJob.aspx");
			b.Click("btn_Replay", Fields("tb_WorkPosition", "焊工", "tb_GiveNum", "5", "tb_WorkCity", "天津", "tb_Discribe", "描述", "tb_Request", "要求"));
			b.Get("CompanyJob.aspx");
			Assert.AreEqual("焊工", b.Text("tb_WorkPosition"));
			Assert.AreEqual("要求", b.Text("tb_Request"));
			Assert.AreEqual("0", b.Text("tb_LookTimes"));
		}

		[Test]
		public void SeekersAndCompaniesAreListedAndSearched()
		{
			var visitor = new Browser();
			// These pages send a visitor who is not logged in to Error.aspx.
			foreach (string page in new string[] { "GiveJob.aspx", "NewsManage.aspx", "CompanyStore.aspx" })
			{
				visitor.Get(page);
				StringAssert.EndsWith("Error.aspx", visitor.Url, page);
			}

			string city = Unique("Town");
			Browser seeker = Register("Person", Unique("Lister"));
			seeker.Get("Career.aspx");
			seeker.Click("btn_Replay", Fields("tb_WorkPosition", "会计", "tb_WorkCity", city));
			Browser firm = Register("Company", Unique("Lister"));
			firm.Click("btn_Replay", Fields("tb_CompanyName", "名企" + city));

			visitor.Get("GetJob.aspx");
			// The first number cell of the list is its row number, 1.
			Assert.AreEqual("1", Regex.Match(visitor.Html, "<td>(\\d+)</td>").Groups[1].Value, "RowNo of the first row");
			visitor.Click("button_Search", Fields("tb_Search", city));
			Assert.AreEqual(1, Regex.Matches(visitor.Html, "ShowPerson.aspx\\?personID=\\d+").Count);
			StringAssert.Contains("会计", visitor.Html);
			visitor.Get("GetJob.aspx");
			// The unfiltered list reaches a row numbered 11, so it has a second page.
			PageTo(visitor, "<td>11</td>");

			seeker.Get("GiveJob.aspx");
			seeker.Click("button_Search", Fields("tb_Search", city));
			Assert.AreEqual(1, Regex.Matches(seeker.Html, "ShowCompany.aspx\\?companyID=\\d+").Count);
			StringAssert.Contains("名企" + city, seeker.Html);

			// Eleven more of each in a town of their own.
			string town = Unique("Town");
			// The same name is registered as both a person and a company; their careers are
			// written directly through the data classes.
			for (int i = 0; i < 11; i++)
			{
				string name = Unique("Many");
				My.Hr.Person.Add(name, "pw", "m");
				My.Hr.Company.Add(name, "pw", "m");
				var person = new My.Hr.Person { Name = name, Password = "pw" };
				person.Login();
				new My.GetJobInfo().UpdateMyCareer(new System.Collections.ArrayList { person.ID, "t", "p", town, "w", "o", DateTime.Now, 0 });
				var company = new My.Hr.Company { Name = name };
				company.GetUserInfo();
				new My.GiveJobInfo().UpdateMyCareer(new System.Collections.ArrayList { company.ID, "p", "1", town, "d", "r", DateTime.Now, 0 });
			}
			foreach (string page in new string[] { "GetJob.aspx", "GiveJob.aspx" })
			{
				// A search made on the whole list's second page shows its one match.
				seeker.Get(page);
				// The search is started from the second page of the full list and still shows its
				// single match.
				PageTo(seeker, "<td>11</td>");
				seeker.Click("button_Search", Fields("tb_Search", city));
				Assert.AreEqual(1, Regex.Matches(seeker.Html, "Show\\w+.aspx\\?\\w+ID=\\d+").Count, page);
				// The search's own second page holds its eleventh match.
				seeker.Click("button_Search", Fields("tb_Search", town));
				// The town has eleven matches, so the eleventh is on the search's own second page.
				PageTo(seeker, "<td>11</td>");
				Assert.AreEqual(1, Regex.Matches(seeker.Html, "Show\\w+.aspx\\?\\w+ID=\\d+").Count, page);
				StringAssert.Contains(town, seeker.Html, page);
			}
		}

		[Test]
		public void SeekerAppliesAndCompanySeesAndDeletesTheApplicant()
		{
			string person = Unique("Applicant"), company = Unique("Employer");
			Browser seeker = Register("Person", person);
			seeker.Click("btn_Replay", Fields("tb_Name", "王五"));
			seeker.Get("Career.aspx");
			seeker.Click("btn_Replay", Fields("tb_WorkPosition", "司机"));
			Browser firm = Register("Company", company);
			firm.Click("btn_Replay", Fields("tb_CompanyName", company));
			firm.Get("CompanyJob.aspx");
			firm.Click("btn_Replay", Fields("tb_WorkPosition", "车队长"));

			seeker.Get("GiveJob.aspx");
			PageTo(seeker, ">" + company + "<");
			// The lookahead picks the link whose text is exactly this company's name.
			string link = Regex.Match(seeker.Html, "ShowCompany.aspx\\?companyID=\\d+(?=\">" + company + "<)").Value;
			seeker.Get(link);
			Assert.AreEqual("车队长", seeker.Text("tb_WorkPosition"));
			seeker.Click("btn_Replay");
			// Applying answers in tb_Replay.
			Assert.AreEqual("Success!!", seeker.Text("tb_Replay"));

			firm.Get("CompanyStore.aspx");
			Assert.AreEqual("所有的申请人:1", firm.Text("Label1"));
			string personLink = Regex.Match(firm.Html, "ShowPerson.aspx\\?personID=\\d+").Value;
			StringAssert.Contains("司机", firm.Html);
			CheckAllAndDelete(firm, "王五");
			// After deleting, the browser is back on CompanyStore.aspx with the count at 0.
			StringAssert.EndsWith("CompanyStore.aspx", firm.Url);
			Assert.AreEqual("所有的申请人:0", firm.Text("Label1"));

			// Deleting the application leaves the person's own pages intact.
			firm.Get(personLink);
			Assert.AreEqual("王五", firm.Text("tb_Name"));
			Assert.AreEqual("司机", firm.Text("tb_WorkPosition"));
		}

		[Test]
		public void ManagerListsAndDeletesUsersAndNews()
		{
			string person = Unique("Victim"), company = Unique("Victim"), title = Unique("Headline");
			Browser user = Register("Person", person);
			Register("Company", company);
			user.Get("PersonManage.aspx");
			// A user who is not the manager sees only their own name and no checkboxes.
			Assert.AreEqual(person, user.Text("Label1"));
			StringAssert.DoesNotContain("CheckBox1", user.Html);

			Browser b = Admin();
			b.Get("PersonManage.aspx");
			StringAssert.StartsWith("共有个人用户数:", b.Text("Label1"));
			CheckAllAndDelete(b, person);
			StringAssert.EndsWith("PersonManage.aspx", b.Url);
			// The deleted person's name is gone from the grid and the login then fails.
			Assert.IsFalse(Regex.IsMatch(b.Html, ">" + person + "<"));
			b.Get("Login.aspx");
			b.Click("btn_Login", Fields("rbl_Kind", "Person", "tb_Name", person, "tb_Password", "pw"));
			Assert.AreEqual("Login failed!", b.Text("lblInfo"));

			b.Get("CompanyManage.aspx");
			CheckAllAndDelete(b, company);
			// The company row is gone from the database itself.
			Assert.IsFalse(My.Hr.Company.IsExist(company));

			b.Get("WriteNews.aspx");
			b.Click("btn_Replay", Fields("tb_Title", title, "tb_Source", "本站", "tb_Content", "正文"));
			b.Get("NewsManage.aspx");
			StringAssert.StartsWith("共有新闻个数:", b.Text("Label1"));
			CheckAllAndDelete(b, title);
			StringAssert.EndsWith("NewsManage.aspx", b.Url);
			// The news row is gone, so reading its row 0 throws.
			Assert.Throws<IndexOutOfRangeException>(() => new My.News().GetNewsDetail(title));
		}

		[Test]
		public void NewsIsWrittenWithAndWithoutPicture()
		{
			string plain = Unique("News"), pictured = Unique("News");
			var b = new Browser();
			b.Get("WriteNews.aspx");
			// An empty file part with no name saves the news without a picture, and the title box
			// is cleared afterwards.
			b.Click("btn_Replay", Fields("tb_Title", plain, "tb_Source", "本站", "tb_Content", "没有图片"), "myFile", "", new byte[0]);
			Assert.AreEqual("", b.Text("tb_Title"));
			var news = new My.News();
			int plainId = Convert.ToInt32(news.GetNewsDetail(plain)["Id"]);
			Assert.AreEqual(DBNull.Value, news.GetNewsPicture(plainId)[0]["picture"]);

			// The size varies with the clock's milliseconds, and the saved file name starts with
			// it.
			byte[] picture = new byte[1000 + DateTime.Now.Millisecond];
			b.Click("btn_Replay", Fields("tb_Title", pictured, "tb_Source", "本站", "tb_Content", "有图片"), "myFile", "photo.jpg", picture);
			int id = Convert.ToInt32(news.GetNewsDetail(pictured)["Id"]);
			string saved = (string)news.GetNewsPicture(id)[0]["picture"];
			// The saved name starts with the day of the year followed by the byte count, and keeps
			// the .jpg extension.
			StringAssert.StartsWith(DateTime.Now.DayOfYear.ToString() + picture.Length, saved);
			StringAssert.EndsWith(".jpg", saved);
			// The upload folder is reached from the test output directory.
			string folder = Path.Combine(TestContext.CurrentContext.TestDirectory, "../../../../../src/Hr/upload");
			Assert.AreEqual(picture.Length, new FileInfo(Path.Combine(folder, saved)).Length);
			// Deleted afterwards so that uploads do not build up in the source tree.
			File.Delete(Path.Combine(folder, saved));

			// Only a picture is kept.
			string text = Unique("News");
			b.Get("WriteNews.aspx");
			b.Click("btn_Replay", Fields("tb_Title", text, "tb_Source", "本站", "tb_Content", "附件"), "myFile", "notes.txt", picture);
			// A file that is not a picture ends on Error.aspx, with no news row and no .txt file
			// written.
			StringAssert.EndsWith("Error.aspx", b.Url);
			Assert.Throws<IndexOutOfRangeException>(() => news.GetNewsDetail(text));
			Assert.IsEmpty(Directory.GetFiles(folder, "*.txt"));
		}
	}
}
