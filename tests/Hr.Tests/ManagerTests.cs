using My.Hr;
using NUnit.Framework;

namespace Hr.Tests
{
	// The admin pages list users only for a name in the Manager setting ("admin,boss" in App.config).
	public class ManagerTests
	{
		[Test]
		public void OnlyExactManagerNamesAreSupervisors()
		{
			Assert.IsTrue(Company.IsSupervisor("admin"));
			Assert.IsTrue(Person.IsSupervisor("boss"));
			Assert.IsFalse(Company.IsSupervisor("Admin"));
			Assert.IsFalse(Company.IsSupervisor(" boss"));
			Assert.IsFalse(Person.IsSupervisor(""));
		}
	}
}
