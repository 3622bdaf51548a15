/*
 * Checks that a fresh start shows the news category screen, and that opening the login screen by
 * name pushes it with its mobile field and logs no exception.
 */
using UIKit;
using Xunit;

namespace ALVOVIA.Tests
{
	public class StartTests
	{
		[Fact]
		public void StartShowsNewsHomeAndOpensScreens()
		{
			TestPhone.Start();
			Assert.IsType<ArticleCatViewController>(Phone.Top);
			Assert.Contains("stack: ArticleCatViewController", TestPhone.Screen());

			var shown = TestPhone.Do("open LoginViewController", "screen");
			Assert.Contains("[push] LoginViewController", shown);
			Assert.Contains(shown, l => l.Contains("UITextField tfdMobile"));
			Assert.DoesNotContain(shown, l => l.StartsWith("[exception]"));
		}
	}
}
