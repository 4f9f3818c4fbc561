/*
 * Tests the ranking list against a local HTTP rank server started on a free port and reached
 * through the http_proxy variable. Refresh stores a player name and level in PlayerPrefs, asks
 * Ranks to refresh, and runs one frame so the result lands in the rows. The test checks that
 * submissions fill ranked rows, then that the list is empty once the server stops.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class RankingTests : SceneTest {
	static void Refresh(string player, string level) {
		PlayerPrefs.SetString("player_name", player);
		PlayerPrefs.SetString("level", level);
		GameObject.Find("Ranks").SendMessage("RefreshData");
		Engine.Run(Engine.FRAME);
	}

	[Fact]
	public void RankingFillsFromTheServerAndStaysEmptyWithout() {
		// Binding to port 0 lets the OS choose a free port; the probe is stopped at once so
		// RanksServer can take that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		HttpListener server = RanksServer.Start(port);
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);

		// The server keeps entries across refreshes, so both players appear after the second call.
		Refresh("Ann", "7");
		Refresh("Bob", "3");
		RankCellView[] rows = Rows<RankCellView>("Ranks");
		Assert.Equal(new[] { "1 Ann 7", "2 Bob 3" }, rows.Select(r => r.rankText.text + " " + r.playerNameText.text + " " + r.playerScoreText.text));
		Assert.Same(SkinManager.instance.skins[0], rows[0].skinImage.sprite.texture);
		// The row icon is cut from skin 0 with the same 8×8 rectangle as the first character
		// region.
		Assert.Equal(new Rect(8, 16, 8, 8), rows[0].skinImage.sprite.rect);
		Assert.Equal(new Color(0x1C / 255f, 0x1C / 255f, 0x1C / 255f, 0x64 / 255f), rows[0].background.color);
		// The two rows use different background colours.
		Assert.Equal(new Color(0x1A / 255f, 0x87 / 255f, 0x3A / 255f, 1), rows[1].background.color);
		Assert.Equal(170, Find<EnhancedUI.EnhancedScroller.EnhancedScroller>("Ranks").ScrollPosition);

		server.Stop();
		// With no server answering, the refresh leaves no rows at all.
		Refresh("Bob", "3");
		Assert.Empty(Rows<RankCellView>("Ranks"));
	}
}
