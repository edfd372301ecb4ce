using System.IO;
using UnityEngine;
using Xunit;

public class ShareTests : HostTest
{
	[Theory]
	[InlineData("Twitter", "120,80,40", "Fireworks score: 240, rank B!")]
	[InlineData("Facebook", null, "")]
	public void ShareCapturesTheScreenAndPostsTheTypedMessage(string service, string scores, string message)
	{
		Run("load Game");
		if (scores != null) Run("send ShareDialog SetScore " + scores);
		// The ten frames give the capture time to write screenshot.png before the file check.
		Run("send ShareDialog ShowWithScreenshotFor" + service, "frames 10");
		Assert.True(File.Exists("screenshot.png"));
		// The share path captures at 640 wide, unlike the 160-wide thumbnail opened by Thumbnail
		// OnClick.
		Assert.Equal(640, Get<UITexture>("Screenshot").mainTexture.width);
		Assert.False(Active("Action"));
		// Twitter's prefilled text sits on Label:1 and Facebook's on Label:0; with no score set it
		// stays empty.
		Assert.Equal(message, Text("Label:" + (service == "Twitter" ? 1 : 0)));
		Run("type " + service + "Input Look at this");
		Assert.Contains(service + "Manager post: \"Look at this\" with a 640x960 image", Output("send ShareDialog ShareOn" + service));
		Assert.False(Active("ShareDialog"));
	}

	[Fact]
	public void LoginGuardIgnoresASecondRequestUntilItsTimeout()
	{
		Run("load Game", "send Thumbnail OnClick", "send ShareDialog ShowFacebookInput", "send ShareDialog ShowTwitterInput", "frames 20");
		Assert.True(Active("FacebookAction"));
		Assert.False(Active("TwitterAction"));
		// Raised for this test only; the finally block puts back 0.1 seconds even when an assert
		// fails, since the singleton outlives the test.
		FacebookManager.Instance.loginSeconds = 5f;
		try {
			Run("send ShareDialog ResetAction", "send ShareDialog ShowFacebookInput", "frames 70", "send ShareDialog ShowTwitterInput", "frames 20");
			Assert.True(Active("TwitterAction"));
		} finally {
			FacebookManager.Instance.loginSeconds = 0.1f;
		}
	}

	[Fact]
	public void ZoomHidesTheMenuAndIgnoresRequestsDuringAnAnimation()
	{
		// The ZoomIn sent while ZoomOut is still animating is ignored, so the menu stays hidden.
		Run("load Game", "send Thumbnail OnClick", "frames 1", "send ShareDialog ZoomOutScreenShot", "send ShareDialog ZoomInScreenShot", "frames 10");
		Assert.False(Active("Action") || Active("CloseButton"));
		Run("send ShareDialog ZoomOutScreenShot", "frames 30");
		Assert.Equal(0.5f, Get<Transform>("Screenshot").localScale.x, 3);
		Run("send ShareDialog ZoomOutScreenShot", "frames 10", "send ShareDialog ZoomInScreenShot", "frames 30");
		Assert.Equal(1f, Get<Transform>("Screenshot").localScale.x, 3);
		Assert.True(Active("Action") && Active("CloseButton"));
	}

	[Theory]
	[InlineData("120,80,40", "240", "B")]
	[InlineData("500,400,50,50", "1000", "S")]
	[InlineData("0,0,0", "0", "C")]
	public void ScorePanelShowsTheTotalAndItsRankAndToggles(string scores, string total, string rank)
	{
		Run("load Game", "send Thumbnail OnClick", "frames 1");
		Assert.Equal(160, Get<UITexture>("Screenshot").mainTexture.width);
		Assert.False(Active("ShareScore"));
		Run("send ShareDialog SetScore " + scores);
		// Totals: 120+80+40=240 ranks B, 500+400+50+50=1000 ranks S, 0 ranks C; Score1 shows the
		// first score.
		Assert.Equal(new[] { scores.Split(',')[0], total, rank }, new[] { Text("Score1"), Text("TotalScore"), Text("Rank") });
		Run("send ShareDialog ToggleShareScore");
		Assert.False(Active("ShareScore"));
		Assert.Equal("Score:OFF", Text("ToggleShareScore"));
		Run("send ShareDialog ToggleShareScore");
		Assert.True(Active("ShareScore"));
	}

	/// <summary>
	/// With no score set the saved image is the 160-wide thumbnail; setting one makes it 640 wide.
	/// </summary>
	[Theory]
	[InlineData(null, 160)]
	[InlineData("1,2,3", 640)]
	public void SaveToFileWritesTheShareImage(string scores, int width)
	{
		string path = Application.persistentDataPath + "/screenshot_saved.png";
		// Deleted first so a file left by an earlier run cannot satisfy the check.
		File.Delete(path);
		Run("load Game", "send Thumbnail OnClick", "frames 1");
		if (scores != null) Run("send ShareDialog SetScore " + scores);
		Run("send ShareDialog SaveToFile", "frames 1");
		var saved = new Texture2D(1, 1);
		saved.LoadImage(File.ReadAllBytes(path));
		Assert.Equal(width, saved.width);
		Assert.False(Active("ShareDialog"));
	}

	[Fact]
	public void HideRunsTheCloseCallbackOnce()
	{
		Run("load Game", "send Thumbnail OnClick");
		int closed = 0;
		Get<ShareDialogController>("ShareDialog").SetOnCloseDelegate(() => closed++);
		// The second Hide must not run the callback again.
		Run("send ShareDialog Hide", "send ShareDialog Hide");
		Assert.Equal(1, closed);
		Assert.False(Active("ShareDialog"));
	}
}
