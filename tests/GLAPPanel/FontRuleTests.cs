/*
 * Checks the font setting object on its own and through a shown panel. A new object starts as
 * 12-point Arial in black with zero numbers. Each enum property stores a number read back through
 * its Font_ method and raises PropertyChanged only when that number moves off its starting zero.
 * Changing bold or charset alters the text a panel draws.
 */
extern alias glap;
using System;
using glap::GLAPPanel;
using Xunit;

public unsafe class FontRuleTests
{
	[Fact]
	public void FontSettingStartsAsArial12PointBlackWithAllNumbersZero()
	{
		GARTETROFont2DType type = new GARTETROFont2DType();
		// -16777216 is 0xFF000000 as a signed int, the ARGB of opaque black.
		Assert.Equal(new object[] { "Arial", 12f, -16777216, 0u, 0u, 0u },
			new object[] { type.Font.OriginalFontName, type.Font.SizeInPoints, type.Color.ToArgb(), type.Font_Bold(), type.Font_Charset(), type.Font_Pitch() });
	}

	[Theory]
	[InlineData("Bold", FONTBOLD.DONTCARE, 0u, FONTBOLD.DONTCARE)]
	[InlineData("Bold", FONTBOLD.NORMAL, 400u, FONTBOLD.NORMAL)]
	[InlineData("Bold", FONTBOLD.BOLD, 700u, FONTBOLD.BOLD)]
	[InlineData("Bold", FONTBOLD.BLACK, 900u, FONTBOLD.BLACK)]
	[InlineData("Bold", (FONTBOLD)7, 0u, FONTBOLD.DONTCARE)] // unknown stores 0
	[InlineData("Charset", FONTCHARSET.ANSI_SET, 0u, FONTCHARSET.ANSI_SET)]
	[InlineData("Charset", FONTCHARSET.DEFAULT_SET, 1u, FONTCHARSET.DEFAULT_SET)]
	[InlineData("Charset", FONTCHARSET.SYMBOL_SET, 2u, FONTCHARSET.SYMBOL_SET)] // read back as "not listed"
	[InlineData("Charset", FONTCHARSET.CHINESEBIG5_SET, 136u, FONTCHARSET.CHINESEBIG5_SET)]
	[InlineData("Charset", FONTCHARSET.GREEK_SET, 161u, FONTCHARSET.GREEK_SET)]
	[InlineData("Charset", FONTCHARSET.RUSSIAN_SET, 204u, FONTCHARSET.RUSSIAN_SET)]
	[InlineData("Charset", (FONTCHARSET)9, 0u, FONTCHARSET.ANSI_SET)] // unknown stores 0
	[InlineData("Pitch", FONTPITCH.FIXED, 1u, FONTPITCH.FIXED)]
	[InlineData("Pitch", FONTPITCH.VARIABLE, 2u, FONTPITCH.VARIABLE)]
	[InlineData("Pitch", FONTPITCH.DEFAULT, 0u, FONTPITCH.DEFAULT)]
	public void FontSettingStoresItsNumberAndRaisesOnlyWhenTheNumberChanges(string property, object value, uint stored, object read)
	{
		GARTETROFont2DType type = new GARTETROFont2DType();
		int raised = 0;
		// The handler also checks that the event names the property that was set, for every case
		// of the theory.
		type.PropertyChanged += (sender, e) => { raised++; Assert.Equal(property, e.Property.ToString()); };
		// Reflection lets one theory drive Bold, Charset and Pitch by name, calling the matching
		// Font_ method for the stored number.
		typeof(GARTETROFont2DType).GetProperty(property).SetValue(type, value);
		Assert.Equal(stored, typeof(GARTETROFont2DType).GetMethod("Font_" + property).Invoke(type, null));
		Assert.Equal(read, typeof(GARTETROFont2DType).GetProperty(property).GetValue(type));
		// Every number starts at 0, so a value that stores 0 is no change and raises nothing. For
		// example, BOLD stores 700 and raises once, while DONTCARE or an unknown value stores 0
		// and raises none.
		Assert.Equal(stored != 0 ? 1 : 0, raised);
	}

	[Theory]
	[InlineData("Bold", FONTBOLD.BOLD)]
	[InlineData("Charset", FONTCHARSET.RUSSIAN_SET)]
	public void GlyphSettingRebuildsTheTextLists(string property, object value)
	{
		PanelTests.Show(panel =>
		{
			Func<int> ink = () =>
			{
				// The text is drawn in white inside Paint, and ink counts the lit pixels in the
				// top 200×60 strip.
				PanelTests.Text("WMWM", s => panel.Draw_Ortho_2D_Text(10, 10, (sbyte*)s, 255, 255, 255, 255));
				return Ui.Count(0, 0, 200, 60, (r, g, b) => r + g + b > 0);
			};
			int before = PanelTests.Paint(panel, ink);
			typeof(GARTETROFont2DType).GetProperty(property).SetValue(panel.Font2D_Type, value);
			// A new weight or charset changes the glyphs drawn, so the count differs; if the old
			// lists were kept the count would match.
			Assert.NotEqual(before, PanelTests.Paint(panel, ink));
		});
	}
}
