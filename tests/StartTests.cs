using System;
using System.IO;
using Xunit;
using VALVOBEX.QuickView;

namespace Tests
{
	public class StartTests
	{
		[Fact]
		public void MainWindowShowsTheFolderOfTheLastStart()
		{
			using (App app = new App())
			{
				Assert.Equal(app.Folder, app.List.ImageFolder);
				Assert.Equal(4, app.List.Items.Count);
				Assert.Equal("Image 1 of 4", app.Get<Infragistics.Win.UltraWinStatusBar.UltraStatusBar>("ultraStatusBar").Panels[1].Text);
				Assert.Equal("File", app.Toolbars.Tools["File"].SharedProps.Caption.Replace("&", ""));
			}
		}
	}
}
