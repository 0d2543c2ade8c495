/*
 * Checks how the background world lays chunks out from the style tables, and what the style and
 * look-up tables hold. LaidFromAStyle builds its own BgStyles and accepts chunk k if any of styles
 * 0 to 20 matches it. Every strip code 0 to 15 must stand where that style puts it, or be parked
 * at x -100 when the style lacks it. The chunk's coins must be laid exactly when the style has an
 * entry with a code above 15 other than 31.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests {
	/// <summary>
	/// World y for style rows 0 to 4. An entry's second value picks the row.
	/// </summary>
	static readonly float[] rowY = { 7.5f, 2.5f, 0.5f, -2.5f, -7.5f };

	static bool Parked(GameObject go) => go.transform.position.x == -100 && go.transform.position.y == -100;
	static Vector3 Pos(string name) => GameObject.Find(name).transform.position;

	/// <summary>Whether chunk k's strips stand where one of the styles puts them, with the chunk at x,
	/// and its coins are laid when that style has any.</summary>
	static bool LaidFromAStyle(int k, float x) {
		var styles = new BgStyles();
		styles.initBgStyles();
		bool coinsLaid = Host.SceneObjects().Any(o => o.name.StartsWith("CoinGrp[" + k + "]") && !Parked(o));
		return Enumerable.Range(0, 21).Any(s => Enumerable.Range(0, 5).Any(row => Enumerable.Range(0, styles.BgStyleObj[s].getNumChars(row))
			.Any(i => styles.BgStyleObj[s].getChars(row, i)[2] is > 15 and not 31)) == coinsLaid && Enumerable.Range(0, 16).All(code => {
			// Strip code n is the object BgItem[k][n / 4][n % 4], so code 9 is BgItem[k][2][1].
			Vector3 p = Pos("BgItem[" + k + "][" + code / 4 + "][" + code % 4 + "]");
			int[] at = Enumerable.Range(0, 5).SelectMany(row => Enumerable.Range(0, styles.BgStyleObj[s].getNumChars(row))
				.Select(i => styles.BgStyleObj[s].getChars(row, i))).FirstOrDefault(c => c[2] == code);
			// An entry's first value counts 12 units from the chunk's x. Column 3 in a chunk at x
			// 100 must stand at x 136.
			return at == null ? p.x == -100 : Mathf.Abs(p.x - (x + 12 * at[0])) < 0.01f && p.y == rowY[at[1]];
		}));
	}

	[Fact]
	public void ChunksAreLaidFromTheTablesAbutAndAreLaidAgainAheadAndOnReset() {
		Play.Game();
		// With no gravity the player floats in place while frames run.
		Play.Player.GetComponent<Rigidbody2D>().gravityScale = 0;
		Host.RunFrames(40);
		float start = Play.Player.transform.position.x - 20 + 48;
		// Chunk 0 starts at start and its end marker is at start + 96. Chunk 1 follows from there
		// and ends at start + 192.
		Assert.Equal(start + 96, Pos("BgEpObj[0]").x, 3);
		Assert.Equal(start + 192, Pos("BgEpObj[1]").x, 3);
		Assert.True(LaidFromAStyle(0, start));
		Assert.True(LaidFromAStyle(1, start + 96));

		float end1 = Pos("BgEpObj[1]").x;
		Play.Player.transform.position = new Vector3(Pos("BgEpObj[0]").x + 19, 2.5f, 0);
		Host.RunFrames(40);
		// Being 19 past chunk 0's end leaves it in place. Being 21 past relays it after chunk 1,
		// ending at end1 + 96.
		Assert.Equal(start + 96, Pos("BgEpObj[0]").x, 3);
		Play.Player.transform.position = new Vector3(Pos("BgEpObj[0]").x + 21, 2.5f, 0);
		Host.RunFrames(40);
		Assert.Equal(end1 + 96, Pos("BgEpObj[0]").x, 3);
		Assert.True(LaidFromAStyle(0, end1));

		Play.Player.transform.position = new Vector3(500, 2.5f, 0);
		Play.State.bgWorldReset = true;
		Host.RunFrames(60);
		Assert.False(Play.State.bgWorldReset);
		// Resetting at x 500 lays chunk 0 to end at 624 and chunk 1 to end at 720.
		Assert.Equal(500 - 20 + 48 + 96, Pos("BgEpObj[0]").x, 3);
		Assert.Equal(500 - 20 + 144 + 96, Pos("BgEpObj[1]").x, 3);
	}

	[Fact]
	public void StyleRowsKeepTheirEntriesAndDropRowsOutsideZeroToFour() {
		var style = new BaseStylesHorz();
		style.addChars(3, 2, 9, 1);
		style.addChars(1, 4, 12, 0);
		style.addChars(7, 2, 31, 0);
		style.addChars(5, 5, 6, 0);
		// Rows 5 and -1 are dropped, so only row 2 (two entries) and row 4 (one entry) are kept.
		style.addChars(0, -1, 7, 0);
		Assert.Equal(new[] { 0, 0, 2, 0, 1 }, Enumerable.Range(0, 5).Select(style.getNumChars));
		Assert.Equal(0, style.getNumChars(5));
		// Entries keep the order they were added in within a row, with an unset fifth value of 0.
		// An out-of-range row gives five zeros.
		Assert.Equal(new[] { 7, 2, 31, 0, 0 }, style.getChars(2, 1));
		Assert.Equal(new[] { 3, 2, 9, 1, 0 }, style.getChars(2, 0));
		Assert.Equal(new int[5], style.getChars(6, 0));
		// These entries give 12 as the first name and 31 as the last. An empty style gives 0.
		Assert.Equal(12, style.getFirstCharName());
		Assert.Equal(31, style.getLastCharName());
		Assert.Equal(0, new BaseStylesHorz().getFirstCharName());
	}

	[Fact]
	public void LookUpTablesKeepPairsInOrder() {
		var lut = new BaseLut();
		lut.addVal(-4, 1.5f);
		lut.addVal(2, -3);
		Assert.Equal(2, lut.getNumVal());
		Assert.Equal((-4f, 1.5f), (lut.getX(0), lut.getY(0)));
		Assert.Equal((2f, -3f), (lut.getX(1), lut.getY(1)));
	}

	[Fact]
	public void TheWorldsTablesHoldWhatBgWorldReads() {
		var styles = new BgStyles();
		styles.initBgStyles();
		for (int s = 0; s <= 20; s++) {
			BaseStylesHorz style = styles.BgStyleObj[s];
			int[][] chars = Enumerable.Range(0, 5).SelectMany(r => Enumerable.Range(0, style.getNumChars(r)).Select(i => style.getChars(r, i))).ToArray();
			// Every style 0 to 20 has a code 31 entry at column 7, and uses only the listed codes.
			// No strip code repeats within a style.
			Assert.Contains(chars, c => c[2] == 31 && c[0] == 7);
			Assert.All(chars, c => Assert.True(c[2] < 16 || c[2] >= 23 && c[2] <= 31 || c[2] == 42 || c[2] == 43));
			int[] strips = chars.Select(c => c[2]).Where(n => n < 16).ToArray();
			Assert.Equal(strips.Length, strips.Distinct().Count());
		}
		Assert.Equal(0, styles.BgStyleObj[21].getNumChars(2));

		var luts = new BgLut();
		luts.initBgLut();
		// Tables 0 to 4, 6 and 7 have 9 pairs each, and table 5 has none.
		foreach (int t in new[] { 0, 1, 2, 3, 4, 6, 7 }) Assert.Equal(9, luts.BgLutObj[t].getNumVal());
		Assert.Equal(0, luts.BgLutObj[5].getNumVal());
		Assert.Equal((-3f, 0f), (luts.BgLutObj[0].getX(0), luts.BgLutObj[0].getY(0)));
		Assert.Equal((12f, 2f), (luts.BgLutObj[3].getX(8), luts.BgLutObj[3].getY(8)));
		Assert.Equal(3 * Mathf.Sin(0.3f), luts.BgLutObj[1].getY(1), 5);
	}
}
