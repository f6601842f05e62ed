/*
 * Each fact replays a user's session through the player with the Session helpers, then checks what
 * the scenes show or the app prints. Do sends commands, Until runs frames until the UI catches up,
 * and Expect waits on a text before asserting it. Screen points reach the chart through the
 * mapping in the class summary: "down 540 1420" hits texture pixel (128, 486) in the head band,
 * while 1000, 908 and 704 hit rows 276, 230 and 128.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, and the sliders' rules for each change and a value past the maximum, through the
/// scenes that the player builds, driven as a user's session.
/// Texture pixel (x, y) is at screen point (284 + 2x, 448 + 2y); the head band is rows 461 to 511.
/// </summary>
public class JobsTests : Session
{
	/// <summary>
	/// Keeps the given order, so the expected strings list names in argument order; an empty string
	/// means none was found active.
	/// </summary>
	static string Visible (params string[] a_names)
	{
		return string.Join (" ", a_names.Where (Shown));
	}

	[Fact]
	public void Splash_goes_on_a_click_or_by_itself_after_five_seconds ()
	{
		Do ("click Splash");
		Assert.True (Shown ("TabResult"));
		// Restarting the player puts the splash back. After four seconds it is still there, so it
		// goes by itself only later.
		Player.Start ();
		Do ("wait 4");
		Assert.True (Shown ("Splash"));
		// Until gives up after 100 frames without failing, which is why the assertion is repeated
		// below.
		Until (() => Shown ("TabResult"));
		Assert.True (Shown ("TabResult"));
	}

	[Fact]
	public void Patient_data_typed_or_slid_is_taken_and_text_that_is_no_number_is_refused ()
	{
		Do ("click Splash", "type AgeInput 40", "slide WeightSlider 80", "type HeightInput 180", "type ParklandInput 2");
		// Sliding the weight writes the value back into its input field.
		Assert.Equal ("80", Get<InputField> ("WeightInput").text);
		Expect ("SurfaceBurned", "0.0 % 0 cm² (Surface corporelle totale : 1.9964 m²)");
		// The refused texts leave Weight at 80 and Parkland at 2, as the next assertion shows, and
		// each refusal prints a message to output.
		Do ("type WeightInput abc", "type ParklandInput x");
		AppRuntimeDatas datas = Get<AppManager> ("AppManager").appDatas;
		Assert.Equal (new object[] { 40, 80, 180, 2f }, new object[] { datas.Age, datas.Weight, datas.Height, datas.Parkland });
		Assert.Contains ("This input field supports only integer.", output.ToString ());
		Assert.Contains ("This input field supports only float.", output.ToString ());
	}

	[Fact]
	public void Brush_paints_each_degree_on_the_front_and_the_back ()
	{
		// A first-degree stroke along texture row 486, from x 78 to 178, inside the head band.
		Do ("click Splash", "click TabFront", "down 440 1420", "drag 540 1420", "drag 640 1420", "up 640 1420");
		Do ("click SecondDegree", "down 540 908", "up 540 908");
		// The back tab keeps its own chart: the third-degree dot at row 128 lands there, while the
		// page result sums both sides.
		Do ("click TabBack", "click ThirdDegree", "down 540 704", "up 540 704");
		Expect ("DrawPageResult", "1.2 % / 210 cm²");
		Do ("click TabResult");
		Expect ("ResultFirst", "0.6 %");
		Expect ("ResultSecond", "0.3 %");
		Expect ("ResultThird", "0.2 %");
		Expect ("SurfaceBurned", "1.2 % 210 cm² (Surface corporelle totale : 1.8097 m²)");
	}

	[Fact]
	public void Eraser_takes_its_circle_of_paint_away ()
	{
		Do ("click Splash", "click TabFront", "click Fill", "down 540 1000");
		// A fill on a clear side with zones off covers the whole front, 48.0 %. Erasing one brush
		// circle in the head band takes 0.1 % (15 cm²) off.
		Expect ("DrawPageResult", "48.0 % / 8 687 cm²");
		Do ("click Eraser", "down 540 1420", "up 540 1420");
		Expect ("DrawPageResult", "47.9 % / 8 672 cm²");
	}

	[Fact]
	public void Fill_stays_in_the_touched_zone_with_zones_on_and_covers_the_side_with_zones_off ()
	{
		Do ("click Splash", "click TabFront", "click Fill", "click Zones");
		Assert.True (Shown ("FrontZones"));
		Do ("down 540 1420");
		// With zones on, the fill from pixel (128, 486) stays in the head zone, 3.5 %.
		Expect ("DrawPageResult", "3.5 % / 633 cm²");
		Do ("click Zones", "click SecondDegree", "down 540 1000");
		Expect ("DrawPageResult", "48.0 % / 8 687 cm²");
		// Index 1 of all holds the second degree, which the zoneless fill has just painted.
		Assert.Equal (0.445f, Get<AppManager> ("AppManager").CurrentBurnDatas.all [1], 4);
	}

	[Fact]
	public void Brush_size_changes_the_painted_area_and_the_preview ()
	{
		Do ("click Splash", "click TabFront");
		Assert.Equal (42f, Get<Image> ("BrushPreview").rectTransform.sizeDelta.y);
		Do ("slide BrushSize 25", "down 540 1420", "up 540 1420");
		// Moving BrushSize to 25 grows the preview from 42 to 102, and a single click then paints
		// 96 cm².
		Assert.Equal (102f, Get<Image> ("BrushPreview").rectTransform.sizeDelta.y);
		Expect ("DrawPageResult", "0.5 % / 96 cm²");
	}

	[Fact]
	public void Undo_goes_back_one_stroke_and_clear_wipes_the_shown_chart_only ()
	{
		Do ("click Splash", "click TabBack", "click Fill", "down 540 1000", "click TabFront", "click Brush");
		Do ("down 540 1420", "up 540 1420", "down 540 908", "up 540 908");
		// The back fill gives 52.0 %, and the two front dots add 0.1 % and 0.3 %. Undo takes off
		// the later dot only.
		Expect ("DrawPageResult", "52.4 % / 9 483 cm²");
		Do ("click Undo");
		Expect ("DrawPageResult", "52.1 % / 9 425 cm²");
		Do ("click Clear", "click Undo");
		// Clear wipes the front, and Undo after it does not bring the cleared dot back, so only
		// the back's 52.0 % is left.
		Expect ("DrawPageResult", "52.0 % / 9 410 cm²");
		Do ("click Zones", "click Fill", "down 540 1420", "click Brush", "down 540 908", "up 540 908", "click Undo");
		// The head-zone fill adds 3.5 % to the 52.0 %, and Undo removes only the dot painted after
		// it.
		Expect ("DrawPageResult", "55.5 % / 10 044 cm²");
	}

	[Fact]
	public void Result_page_shows_split_area_surface_and_fluid_volumes_by_age ()
	{
		Do ("click Splash", "click TabFront", "click Fill", "down 540 1000", "click TabBack", "click ThirdDegree", "down 540 1000", "click TabResult");
		Expect ("ResultFirst", "48.0 %");
		Expect ("ResultThird", "52.0 %");
		// A first-degree front and a third-degree back make 100 %, and 18 097 cm² is the whole
		// 1.8097 m² body surface.
		Expect ("SurfaceBurned", "100.0 % 18 097 cm² (Surface corporelle totale : 1.8097 m²)");
		Expect ("ParklandH0H8", "910");
		Expect ("ParklandH8H24", "455");
		Expect ("ParklandTotal", "14 560");
		// At the starting age, the Carvajal block is hidden and the threshold text quotes 15-20 %.
		// At age 17, Carvajal volumes show and the threshold drops to 10 %, while 18 hides them
		// again.
		Assert.False (Shown ("Carvajal"));
		Expect ("CalculInfos", "Les formules de remplissage s'appliquent au-delà de 15-20 % de surface brûlée.");
		Do ("type AgeInput 17");
		Expect ("CarvajalH0H8", "792");
		Expect ("CarvajalH8H24", "396");
		Expect ("CarvajalTotal", "12 668");
		Expect ("CalculInfos", "Les formules de remplissage s'appliquent au-delà de 10 % de surface brûlée.");
		Do ("type AgeInput 18");
		Assert.False (Shown ("Carvajal"));
	}

	[Fact]
	public void Crossing_the_kid_age_clears_both_charts_and_shows_the_kid_panels ()
	{
		Do ("click Splash", "click TabFront", "click Fill", "down 540 1000", "click TabBack", "down 540 1000", "click TabResult", "type AgeInput 40");
		Expect ("ResultFirst", "100.0 %");
		// Going from 40 to a kid's age wipes both charts back to all-white pixels, and the results
		// fall to zero.
		Do ("type AgeInput 2");
		Expect ("ResultFirst", "0.0 %");
		foreach (Painter painter in Get<AppManager> ("AppManager").painters)
			Assert.DoesNotContain (((Texture2D)painter.GetComponent<RawImage> ().texture).GetPixels (), a_pixel => a_pixel != Color.white);
		Do ("click TabFront");
		Assert.Equal ("FrontKidPanel", Visible ("FrontPanel", "FrontKidPanel"));
		// On the kid panel, the head zone is worth 8.5 % rather than the 3.5 % seen at 40.
		Do ("click Zones", "down 540 1420");
		Expect ("DrawPageResult", "8.5 % / 1 538 cm²");
	}

	[Fact]
	public void Language_switches_the_texts_the_percent_sign_and_the_hotline ()
	{
		Do ("click Splash", "click English");
		// English puts the percent sign before the number, and the hotline is shown only in
		// English.
		Expect ("ResultFirst", "% 0.0");
		Expect ("CalculInfos", "The fluid formulas apply above 15-20% of burned body surface.");
		Assert.Equal ("Burn assessment", Get<Text> ("Title").text);
		Assert.True (Shown ("Hotline"));
		Do ("click French");
		Expect ("ResultFirst", "0.0 %");
		Assert.Equal ("Évaluation des brûlures", Get<Text> ("Title").text);
		Assert.False (Shown ("Hotline"));
	}

	[Fact]
	public void Share_takes_three_shots_with_input_off_then_shares_them_and_shows_the_popup ()
	{
		Do ("click Splash");
		// Invoking the button directly starts the share, and the event system is switched off
		// while the shots are taken. A click sent in that time is only logged as ignored.
		Get<Button> ("Share").onClick.Invoke ();
		Assert.False (Shown ("EventSystem"));
		Do ("click Share");
		Assert.Contains ("input ignored", output.ToString ());
		string album = Path.Combine (Path.GetTempPath (), "GrandsBrules");
		// The share call carries the title, the subject and the text, then the result, front and
		// back shots saved under a temp folder.
		Assert.Contains (string.Join ("\n", "AndroidJavaClass com.selmelix.bfshareintent.ShareIntentUtils.SharePlainTextWithImages",
			"  Évaluation des brûlures du patient", "  Partager l'évaluation", "  Voici le schéma des brûlures et les volumes de remplissage calculés.",
			"  - " + Path.Combine (album, "Result.jpg"), "  - " + Path.Combine (album, "Face.jpg"), "  - " + Path.Combine (album, "Back.jpg")), output.ToString ());
		// When the share is done, input is back on and the popup shows over the result page.
		Assert.Equal ("EventSystem ResultPanel ExportPopup", Visible ("EventSystem", "ResultPanel", "ExportPopup"));
		Do ("click ClosePopup");
		Assert.False (Shown ("ExportPopup"));
	}

	[Fact]
	public void Web_page_opens_its_url ()
	{
		Do ("click Splash", "click WebPage");
		Assert.Contains ("Application.OpenURL http://www.hospital.example", output.ToString ());
	}

	[Fact]
	public void Zone_button_pressed_is_white_and_the_others_grey ()
	{
		Do ("click Splash", "click ZoneTorso");
		// Only the pressed zone button turns white.
		Assert.Equal (new[] { Color.grey, Color.white, Color.grey }, new[] { "ZoneHead", "ZoneTorso", "ZoneLegs" }.Select (a_name => Get<Image> (a_name).color));
	}

	[Fact]
	public void Tabs_show_one_page_at_a_time_with_the_draw_overlay_on_the_charts_only ()
	{
		string[] parts = { "ResultPanel", "FrontPanel", "FrontPainter", "BackPanel", "BackPainter", "DrawOverlay" };
		Do ("click Splash");
		// Only one page and its painter are active at once, and the draw overlay follows the front
		// and back tabs only.
		Assert.Equal ("ResultPanel", Visible (parts));
		Do ("click TabFront");
		Assert.Equal ("FrontPanel FrontPainter DrawOverlay", Visible (parts));
		Do ("click TabBack");
		Assert.Equal ("BackPanel BackPainter DrawOverlay", Visible (parts));
		Do ("click TabResult");
		Assert.Equal ("ResultPanel", Visible (parts));
	}

	[Fact]
	public void Sliders_take_each_change_and_a_typed_value_past_the_maximum_as_the_maximum ()
	{
		Do ("click Splash", "type AgeInput 300", "type ParklandInput 12");
		// Typed values past the maximum are replaced by the maximum in both the field and the
		// slider: 110 for age and 10 for Parkland.
		Assert.Equal (new object[] { "110", 110, "10", 10f }, new object[] {
			Get<InputField> ("AgeInput").text, Get<CustomIntSlider> ("AgeSlider").Value,
			Get<InputField> ("ParklandInput").text, Get<CustomFloatSlider> ("ParklandSlider").Value
		});
		Do ("type ParklandInput 4.25");
		// The float field shows one decimal, so 4.25 reads "4.3".
		Assert.Equal ("4.3", Get<InputField> ("ParklandInput").text);
		Do ("slide ParklandSlider 5", "slide ParklandSlider 1.6");
		Assert.Equal (new object[] { "1.6", 1.6f }, new object[] { Get<InputField> ("ParklandInput").text, Get<CustomFloatSlider> ("ParklandSlider").Value });
	}
}
