/*
 * Exercises the site's data classes directly: Company and Person registration and login, the
 * seeker and company info rows, applications through Resume, News, and the raw SQL helpers on
 * Base. Every test builds its own rows under names from Unique, so tests can share one database
 * without seeing each other's data. CompanyId reads an id straight from the company table through
 * Base.ExecuteSql4Value. PersonId gets its id through Person.Login, so it only works for persons
 * registered with the password "pw". No state is shared between tests apart from the serial
 * counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using My;
using My.Hr;
using My.Hr.DbBase;
using NUnit.Framework;

namespace Hr.Tests
{
	using Resume = My.Hr.Resume;

	// The data classes of src/My as the site calls them, through SqlClient against the SQL Server
	// stand-in (catalog HrWeb, created fresh for each run by run.sh).
	public class DataTests
	{
		/// <summary>
		/// Incremented only by Unique, so every name made within one run carries a different
		/// sequence number.
		/// </summary>
		static int serial;

		// A name no other test uses.
		static string Unique(string prefix)
		{
			// The counter keeps names distinct within a run, and the tick remainder varies them
			// between runs; for example, the third call with Ticks ending in 12345 gives
			// "Pe312345".
			return prefix + (++serial) + DateTime.Now.Ticks % 100000;
		}

		static int CompanyId(string name)
		{
			// Doubling single quotes keeps a name such as "Co'1..." inside the SQL literal; an
			// unknown name throws, because ExecuteSql4Value throws when no row comes back.
			return Base.ExecuteSql4Value("Select companyID from company Where Name='" + name.Replace("'", "''") + "'");
		}

		static int PersonId(string name)
		{
			// Logs in with the fixed password every test registers with; Login fills in ID on
			// success.
			Person p = new Person();
			p.Name = name;
			p.Password = "pw";
			Assert.IsTrue(p.Login());
			return p.ID;
		}

		[Test]
		public void CompanyRegistersLogsInAndIsChecked()
		{
			// The apostrophe in the prefix makes every call below carry a quote character in the
			// name.
			string name = Unique("Co'");
			Company.Add(name, "secret", "a@b.c");
			Assert.IsTrue(Company.Login(name, "secret"));
			Assert.IsFalse(Company.Login(name, "wrong"));
			Assert.IsTrue(Company.Check(name, "a@b.c"));
			Assert.IsFalse(Company.Check(name, "x@b.c"));
			Assert.IsTrue(Company.IsExist(name));
			// Assert.Throws requires exactly Exception, not a subclass, from the duplicate
			// registration.
			Assert.Throws<Exception>(() => Company.Add(name, "other", "c@d.e"));

			// GetUserInfo looks the company up by Name alone and fills in ID and Mail.
			Company c = new Company();
			c.Name = name;
			Assert.IsTrue(c.GetUserInfo());
			Assert.AreEqual(CompanyId(name), c.ID);
			Assert.AreEqual("a@b.c", c.Mail);
			// Add also creates the company's posting row.
			Assert.AreEqual(DBNull.Value, new GiveJobInfo().GetMyBaseInfo(c.ID)["companyName"]);

			// Companies registering at the same time each get a posting row of their own.
			var threads = new List<Thread>();
			// The names are collected before any thread starts, so the check below knows every
			// company that was meant to exist.
			var names = new List<string>();
			for (int i = 0; i < 8; i++)
			{
				// Declared inside the loop, so each lambda captures its own name rather than one
				// shared variable.
				string together = Unique("Together");
				names.Add(together);
				threads.Add(new Thread(() => Company.Add(together, "pw", "m")));
			}
			// All threads start before any is joined, so the eight Add calls overlap.
			threads.ForEach(t => t.Start());
			threads.ForEach(t => t.Join());
			// Exactly one giveJobInfo row per company; a count of 0 or 2 fails with that company's
			// name as the message.
			foreach (string together in names)
				Assert.AreEqual(1, Base.ExecuteSql4Value("Select Count(*) From giveJobInfo Where companyID=" + CompanyId(together)), together);
		}

		[Test]
		public void CompanyPasswordAndMailChangeAndReset()
		{
			string name = Unique("Pw");
			Company.Add(name, "old", "old@x");
			// A wrong old password throws nothing and leaves the stored password as it was.
			Company.ChangePassword(name, "bad", "new");
			Assert.IsTrue(Company.Login(name, "old"), "a wrong old password changes nothing");
			Company.ChangePassword(name, "old", "new");
			Assert.IsTrue(Company.Login(name, "new"));
			Assert.IsFalse(Company.Login(name, "old"));

			// The argument order is mail, then name, then password.
			Company.Update("new@x", name, "new");
			Assert.IsTrue(Company.Check(name, "new@x"));

			// GetPassword returns a new 32-character password and stores it in place of the old
			// one, which is why "new" stops working.
			string reset = Company.GetPassword(name);
			Assert.AreEqual(32, reset.Length);
			Assert.IsTrue(Company.Login(name, reset));
			Assert.IsFalse(Company.Login(name, "new"));
		}

		[Test]
		public void PersonRegistersAndLogsIn()
		{
			string name = Unique("Pe");
			// Registering the same person name a second time throws.
			Person.Add(name, "pw", "p@x");
			Assert.Throws<Exception>(() => Person.Add(name, "pw", "p@x"));
			Person p = new Person();
			p.Name = name;
			p.Password = "bad";
			Assert.IsFalse(p.Login());
			// Person.Add also creates the seeker's getJobInfo row, whose name stays null until it
			// is filled in.
			int id = PersonId(name);
			Assert.Greater(id, 0);
			Assert.AreEqual(DBNull.Value, new GetJobInfo().GetMyBaseInfo(id)["name"]);
		}

		[Test]
		public void UsersAreListedAndDeletedByQuotedNames()
		{
			// Each name is registered both as a company and as a person, so both DeleteGroup calls
			// have a row to remove, and keep checks that nothing else goes.
			string a = Unique("Del"), b = Unique("Del"), keep = Unique("Keep");
			foreach (string n in new string[] { a, b, keep })
			{
				Company.Add(n, "pw", "m");
				Person.Add(n, "pw", "m");
			}
			// The admin grids collect the names as "a','b','".
			Company.DeleteGroup(a + "','" + b + "','");
			// The string ends in "','", the same trailing form the company call receives.
			Person.DeleteGroup(a + "','" + b + "','");
			// The two filters use DataTable.Select expressions, not SQL, so they run on the rows
			// GetUsers has already loaded.
			foreach (DataTable users in new DataTable[] { Company.GetUsers().Tables[0], Person.GetUsers().Tables[0] })
			{
				Assert.AreEqual(0, users.Select("Name in ('" + a + "','" + b + "')").Length);
				Assert.AreEqual(1, users.Select("Name='" + keep + "'").Length);
			}
		}

		[Test]
		public void PersonInfoResumeAndCareerAreReadBackAfterUpdate()
		{
			string name = Unique("Seeker");
			Person.Add(name, "pw", "m");
			int id = PersonId(name);
			GetJobInfo info = new GetJobInfo();
			// The values are positional: id first, then the six base-info fields in the order the
			// class expects.
			info.UpdateMyBaseInfo(new ArrayList { id, "张三", "男", "z@s.cn", "123", "北京路1号", "100000" });
			// A 5000-character introduction checks that long text is stored without being cut
			// short.
			info.UpdateMyResume(new ArrayList { id, "本科", "C#", "五年", new string('x', 5000) });
			// Whole seconds let the stored datetime compare equal to the value written.
			DateTime now = new DateTime(2024, 5, 6, 7, 8, 9);
			// The trailing 0 is the starting lookTimes, read back below.
			info.UpdateMyCareer(new ArrayList { id, "全职", "程序员", "上海", "1万", "无", now, 0 });

			DataRow b = info.GetMyBaseInfo(id);
			Assert.AreEqual("张三", b["name"]);
			Assert.AreEqual("北京路1号", b["address"]);
			DataRow r = info.GetMyResume(id);
			Assert.AreEqual("本科", r["education"]);
			Assert.AreEqual(5000, r["introduction"].ToString().Length);
			DataRow c = info.GetMyCareer(id);
			Assert.AreEqual("程序员", c["workPosition"]);
			Assert.AreEqual(now, c["publicTime"]);
			Assert.AreEqual(0, c["lookTimes"]);
			// GetInfoDetail takes the id as a string and returns the career row with workCity.
			Assert.AreEqual("上海", info.GetInfoDetail(id.ToString())["workCity"]);
			// An id with no row throws instead of returning null.
			Assert.Throws<Exception>(() => info.GetMyBaseInfo(-1));
		}

		[Test]
		public void CompanyInfoAndCareerAreReadBackAfterUpdate()
		{
			string name = Unique("Firm");
			Company.Add(name, "pw", "m");
			int id = CompanyId(name);
			GiveJobInfo info = new GiveJobInfo();
			// Same positional layout as the seeker's base info: id, then six company fields.
			info.UpdateMyBaseInfo(new ArrayList { id, "某某公司", "软件", "hr@x", "555", "南京路", "200000" });
			DateTime now = new DateTime(2024, 1, 2, 3, 4, 5);
			// giveNum is passed as the string "3" and read back as "3", so it is stored as text.
			info.UpdateMyCareer(new ArrayList { id, "测试", "3", "杭州", "描述", "要求", now, 0 });
			Assert.AreEqual("某某公司", info.GetMyBaseInfo(id)["companyName"]);
			DataRow c = info.GetMyCareer(id);
			Assert.AreEqual("3", c["giveNum"]);
			Assert.AreEqual("要求", c["request"]);
			Assert.AreEqual(now, c["publicTime"]);
			Assert.AreEqual("杭州", info.GetInfoDetail(id.ToString())["workCity"]);
			// A non-numeric id finds no row, and reading row 0 throws IndexOutOfRangeException.
			Assert.Throws<IndexOutOfRangeException>(() => info.GetInfoDetail("abc"));
		}

		[Test]
		public void ApplicationsAreListedForCompanyAndPersonAndDeleted()
		{
			string p1 = Unique("App"), p2 = Unique("App"), co = Unique("Hire");
			Person.Add(p1, "pw", "m");
			Person.Add(p2, "pw", "m");
			Company.Add(co, "pw", "m");
			int id1 = PersonId(p1), id2 = PersonId(p2), cid = CompanyId(co);
			// The order is person id, company id, person name, company name, then two strings; the
			// last one is read back as PWorkPosition.
			Resume.Add(new ArrayList { id1, cid, p1, co, "测试", "程序员" });
			Resume.Add(new ArrayList { id2, cid, p2, co, "测试", "美工" });

			DataTable applicants = Resume.GetPerson(cid).Tables[0];
			Assert.AreEqual(2, applicants.Rows.Count);
			Assert.AreEqual("美工", applicants.Select("personID=" + id2)[0]["PWorkPosition"]);
			Assert.AreEqual(1, Resume.GetCompany(id1).Tables[0].Rows.Count);
			// GetCompanyStore lists both applications made to this company.
			Assert.AreEqual(2, Company.GetCompanyStore(cid).Tables[0].Rows.Count);

			// DeleteResume removes only the pair given, here the first person's application.
			Resume.DeleteResume(cid, id1);
			Assert.AreEqual(0, Resume.GetCompany(id1).Tables[0].Rows.Count);
			// CompanyStore collects the ids as "7','".
			Resume.DeleteGroup(id2 + "','");
			Assert.AreEqual(0, Resume.GetPerson(cid).Tables[0].Rows.Count);
			// A non-numeric id inside the quoted list makes the delete throw.
			Assert.Throws<Exception>(() => Resume.DeleteGroup("x','"));

			// DeleteCompany and DeletePerson each remove every application on their side; one
			// application is re-added before each so there is something to remove.
			Resume.Add(new ArrayList { id1, cid, p1, co, "a", "b" });
			Resume.DeleteCompany(cid);
			Assert.AreEqual(0, Resume.GetPerson(cid).Tables[0].Rows.Count);
			Resume.Add(new ArrayList { id1, cid, p1, co, "a", "b" });
			Resume.DeletePerson(id1);
			Assert.AreEqual(0, Resume.GetCompany(id1).Tables[0].Rows.Count);
		}

		/// <summary>
		/// The values are time, source, title, content and picture; the id is then found by title,
		/// so titles must be unique.
		/// </summary>
		static int AddNews(string title, string picture)
		{
			new News().AddNews(new ArrayList { DateTime.Now, "来源", title, "新闻内容" + title, picture });
			return Convert.ToInt32(new News().GetNewsDetail(title)["Id"]);
		}

		[Test]
		public void NewsIsAddedListedHitAndDeleted()
		{
			News news = new News();
			string plain = Unique("Plain"), pictured = Unique("Pic");
			// An empty picture means the news has no picture; the second news is added last, so it
			// is the newest.
			int a = AddNews(plain, ""), b = AddNews(pictured, "12345.jpg");
			Assert.AreEqual(pictured, news.GetNewsLatest10()[0]["title"]);
			// hits comes back as a long, so it is compared with 0L.
			Assert.AreEqual(0L, news.GetNewsDetail(a)["hits"]);

			for (int i = 0; i < 50; i++)
				News.Hits(a.ToString());
			// A non-numeric id is ignored and leaves the count at 50.
			News.Hits("abc");
			Assert.AreEqual(50L, news.GetNewsDetail(a)["hits"]);
			// Important10 ranks by hits; plain, with 50, is ahead of pictured, with none.
			Assert.AreEqual(plain, news.GetNewsImportant10()[0]["title"]);

			// With 60 hits, b ranks above a's 50 in GetNewsByHits.
			for (int i = 0; i < 60; i++)
				News.Hits(b.ToString());
			using (var reader = news.GetNewsByHits())
			{
				Assert.IsTrue(reader.Read());
				Assert.AreEqual(b, reader["id"]);
				// descr is the content with two leading &nbsp; and a trailing "......"; image
				// points into upload/ when a picture was saved, and to img/pic.jpg otherwise.
				Assert.AreEqual("&nbsp;&nbsp;新闻内容" + pictured + "......", reader["descr"]);
				Assert.AreEqual(" <img src=upload/12345.jpg Border=1 width=70 height=100>", reader["image"]);
				Assert.IsTrue(reader.Read());
				Assert.AreEqual(a, reader["id"]);
				Assert.AreEqual(" <img src=img/pic.jpg border=1 width=70 height=100>", reader["image"]);
			}
			Assert.AreEqual("12345.jpg", news.GetNewsPicture(b)[0]["picture"]);

			// A third news item, so the group delete removes two ids at once.
			int c = AddNews(Unique("Gone"), "");
			news.DeleteNewsById(a);
			// NewsManage collects the ids as "7','9','".
			News.DeleteGroup(b + "','" + c + "','");
			// None of the three ids is left after one single delete and one group delete.
			Assert.AreEqual(0, News.GetNews().Tables[0].Select("Id in (" + a + "," + b + "," + c + ")").Length);
			// A deleted id has no row, so reading row 0 throws.
			Assert.Throws<IndexOutOfRangeException>(() => news.GetNewsDetail(a));
		}

		[Test]
		public void JobListsRankByViewsAndNewestAndCountHits()
		{
			string seeker = Unique("Top"), firm = Unique("Top");
			Person.Add(seeker, "pw", "m");
			Company.Add(firm, "pw", "m");
			GetJobInfo gets = new GetJobInfo();
			GiveJobInfo gives = new GiveJobInfo();
			// Registering created one info row for each account, so the newest row of each list
			// belongs to the seeker and the firm just added.
			int getId = Convert.ToInt32(gets.GetNewInfo10()[0]["getJobInfoID"]);
			int giveId = Convert.ToInt32(gives.GetNewInfo10()[0]["giveJobInfoID"]);
			// GetInfoDetail finds the row by owner id, while the hits below use the info row's own
			// id.
			Assert.AreEqual(PersonId(seeker), gets.GetInfoDetail(PersonId(seeker).ToString())["personID"]);
			Assert.AreEqual(giveId, gives.GetInfoDetail(CompanyId(firm).ToString())["giveJobInfoID"]);

			// 100 hits lift both rows to the top, since no other test adds that many.
			for (int i = 0; i < 100; i++)
			{
				GetJobInfo.Hits(getId.ToString());
				GiveJobInfo.Hits(giveId.ToString());
			}
			Assert.AreEqual(getId, gets.GetJobInfoTop10()[0]["getJobInfoID"]);
			Assert.AreEqual(giveId, gives.GiveJobInfoTop10()[0]["giveJobInfoID"]);
			// lookTimes is an int on the seeker side and a long on the company side, hence 100
			// against 100L.
			Assert.AreEqual(100, gets.GetMyCareer(PersonId(seeker))["lookTimes"]);
			Assert.AreEqual(100L, gives.GetMyCareer(CompanyId(firm))["lookTimes"]);
			Assert.LessOrEqual(gets.GetJobInfoTop10().Count, 10);
		}

		[Test]
		public void SearchesMatchAnyOfTheirColumns()
		{
			string seeker = Unique("Find"), firm = Unique("Find");
			Person.Add(seeker, "pw", "m");
			Company.Add(firm, "pw", "m");
			int pid = PersonId(seeker), cid = CompanyId(firm);
			string city = Unique("City");
			// The unique city goes into the seeker's workCity column.
			new GetJobInfo().UpdateMyCareer(new ArrayList { pid, "t", "p", city, "w", "o", DateTime.Now, 0 });
			// The company name contains an apostrophe, to search for it later.
			new GiveJobInfo().UpdateMyBaseInfo(new ArrayList { cid, firm + "'s", "v", "e", "p", "a", "n" });
			// Here the city sits inside the request text, after a prefix, so the search must match
			// part of a value.
			new GiveJobInfo().UpdateMyCareer(new ArrayList { cid, "p", "1", "c", "d", "需要" + city, DateTime.Now, 0 });

			// The lower-cased term still finds the row, so the match ignores case.
			DataTable persons = GetJobInfo.SearchPersonInfo(city.ToLower()).Tables[0];
			Assert.AreEqual(1, persons.Rows.Count);
			Assert.AreEqual(pid, persons.Rows[0]["personID"]);
			Assert.AreEqual(cid, GiveJobInfo.SearchCompanyInfo(city).Tables[0].Rows[0]["companyID"]);
			// A search term containing a quote is found rather than failing.
			Assert.AreEqual(1, GiveJobInfo.SearchCompanyInfo(firm + "'s").Tables[0].Rows.Count);
			Assert.AreEqual(0, GetJobInfo.SearchPersonInfo(Unique("Nothing")).Tables[0].Rows.Count);
		}

		[Test]
		public void Sql4ValueThrowsOnNoRowAndFailuresReachTheCaller()
		{
			// ExecuteSql4Value throws when there is no row, and also when the one row holds the
			// null returned by Max over no rows.
			Assert.Throws<Exception>(() => Base.ExecuteSql4Value("Select companyID from company Where Name='no such name'"));
			Assert.Throws<Exception>(() => Base.ExecuteSql4Value("Select Max(Id) From news Where 1=0"));
			// Login, unlike ExecuteSql4Value, answers false for an unknown name instead of
			// throwing.
			Assert.IsFalse(Company.Login("no such name", "pw"));
			// A failing statement reaches the caller as Exception, with the database's message
			// that names the table.
			Exception e = Assert.Throws<Exception>(() => Base.ExecuteSql("Update nothere set x=1"));
			StringAssert.Contains("nothere", e.Message);
			Assert.Throws<Exception>(() => Base.ExecuteSql4Ds("Select * From nothere"));
		}
	}
}
