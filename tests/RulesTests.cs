/*
 * These facts check the app's own classes directly, without the player: BrulureCalculator weights,
 * TextureComparator pixel counts and queuing, stepper clamping, and TextFormatter escaping. The
 * comparator runs its counts off the calling thread, so its facts wait on events for the callback.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, through the app's own classes.
/// </summary>
public class RulesTests
{
	/// <summary>
	/// A zone burned alone on one side weighs what that zone is worth at that age; the pelvis is the
	/// perineum in front and the buttocks behind.
	/// </summary>
	[Theory]
	[InlineData (0, 0.095, 0.055, 0.05)]
	[InlineData (1, 0.085, 0.065, 0.05)]
	[InlineData (5, 0.065, 0.08, 0.055)]
	[InlineData (10, 0.055, 0.085, 0.06)]
	[InlineData (14, 0.045, 0.09, 0.065)]
	[InlineData (18, 0.035, 0.095, 0.07)]
	public void Calculator_weighs_each_zone_by_age_band_and_side (int a_age, double a_head, double a_thigh, double a_calves)
	{
		// The shares follow EBodyParts order. Only head, thighs and calves change with the age
		// band, and the other seven zones weigh the same at every age.
		double[] front = { a_head, 0.01, 0.025, 0.03, 0.04, 0.13, 0.01, a_thigh, a_calves, 0.035 };
		for (int zone = 0; zone < front.Length; ++zone)
			Assert.Equal (front [zone], ThirdDegreeShare (a_age, zone, true), 4);
		// The same pelvis zone burned on the back weighs 0.05 instead of 0.01 in front.
		Assert.Equal (0.05, ThirdDegreeShare (a_age, (int)EBodyParts.PELVIS, false), 4);
	}

	static float ThirdDegreeShare (int a_age, int a_zone, bool a_front)
	{
		// Every zone is wholly in one degree: the chosen zone is fully third degree and the others
		// are fully unburned. The all totals are left zero, so the result can only come from the
		// zone table.
		float[,] zones = new float[10, 4];
		for (int zone = 0; zone < 10; ++zone)
			zones [zone, zone == a_zone ? (int)EBurnDegree.THIRD : (int)EBurnDegree.NO_BURNED] = 1;
		BurnedTextureData burned = new BurnedTextureData (zones, new float[4], a_front);
		BurnedData empty = BurnedData.Empty;
		BurnedTextureData other = new BurnedTextureData (empty.zones, empty.all, !a_front);
		// Calculate takes the front data first and the back second, so the burned side is put in
		// its slot and the empty side fills the other.
		return new BrulureCalculator ().Calculate (a_front ? burned : other, a_front ? other : burned, a_age).all [(int)EBurnDegree.THIRD];
	}

	/// <summary>
	/// Mask pixels of alpha 0 are outside the body, a zone colour matches within the margin, and a
	/// painted pixel counts for a degree only in that degree's exact colour.
	/// </summary>
	[Fact]
	public void Comparator_counts_each_degree_per_zone_inside_the_mask_only ()
	{
		Color head = new Color (1, 0, 0), torso = new Color (0, 1, 1), first = new Color (1, 1, 0), third = new Color (0.6f, 0, 0);
		Color[] mask = new Color[256 * 512], paint = new Color[256 * 512];
		for (int i = 0; i < mask.Length; ++i)
		{
			int y = i / 256;
			// Rows 448 and up have alpha 0 and lie outside the body. Rows 256 to 447 are head, and
			// rows below 256 use a colour near, but not equal to, the torso colour, which the
			// margin must accept.
			mask [i] = y >= 448 ? new Color (1, 0, 0, 0) : y >= 256 ? head : new Color (0.03f, 0.97f, 1);
			// Rows 64 to 127 are close to the third-degree colour but not exact, so they count as
			// unburned.
			paint [i] = y >= 384 ? first : y < 64 ? third : y < 128 ? new Color (0.6f, 0.1f, 0) : Color.white;
		}
		GameObject go = new GameObject ("Comparator");
		go.SetActive (false);
		TextureComparator comparator = go.AddComponent<TextureComparator> ();
		comparator.bodyColors = new BodyParts { head = head, torso = torso };
		go.SetActive (true);
		comparator.SetColors (first, new Color (1, 0.5f, 0), third);
		comparator.SetMask (Texture (mask));
		// A 10×10 mask can't cover a 256×512 painting, and the ratios below still follow the first
		// mask.
		comparator.SetMask (new Texture2D (10, 10));
		BurnedTextureData result = default(BurnedTextureData);
		using (ManualResetEventSlim done = new ManualResetEventSlim ())
		{
			comparator.onCompareFinished = a_data => { result = a_data; done.Set (); };
			Assert.Equal (1, comparator.Process (Texture (paint), true));
			// The callback arrives from another thread, so the result is read only after the event
			// is set.
			Assert.True (done.Wait (10000));
		}
		Assert.True (result.IsFront);
		// Worked ratios: 64 first-degree rows of the 192 head rows give 1/3, 64 third-degree rows
		// of the 256 torso rows give 0.25, and 64 of the 448 rows inside the mask give 1/7
		// overall.
		Assert.Equal (1 / 3f, result.GetRatioZone (EBodyParts.HEAD, EBurnDegree.FIRST), 5);
		Assert.Equal (0.25f, result.GetRatioZone (EBodyParts.TORSO, EBurnDegree.THIRD), 5);
		Assert.Equal (0.75f, result.GetRatioZone (EBodyParts.TORSO, EBurnDegree.NO_BURNED), 5);
		Assert.Equal (1 / 7f, result.GetRatioAll (EBurnDegree.FIRST), 5);

		// A comparison queued behind a running one still reads its own painting and face.
		ConcurrentQueue<BurnedTextureData> results = new ConcurrentQueue<BurnedTextureData> ();
		using (ManualResetEventSlim running = new ManualResetEventSlim (), release = new ManualResetEventSlim ())
		{
			// The callback blocks on release, so the first comparison is still running while the
			// next two are queued behind it.
			comparator.onCompareFinished = a_data => { running.Set (); release.Wait (10000); results.Enqueue (a_data); };
			comparator.Process (Texture (paint), true);
			Assert.True (running.Wait (10000));
			comparator.Process (Texture (new Color[256 * 512]), false);
			comparator.Process (Texture (paint), true);
			release.Set ();
			Assert.True (SpinWait.SpinUntil (() => results.Count == 3, 10000));
		}
		// The back comparison got a blank painting, so a first-degree ratio of 0 shows it did not
		// read the front's painting.
		Assert.Equal (0f, results.Single (a_data => !a_data.IsFront).GetRatioAll (EBurnDegree.FIRST));
	}

	static Texture2D Texture (Color[] a_pixels)
	{
		Texture2D texture = new Texture2D (256, 512);
		texture.SetPixels (a_pixels);
		return texture;
	}

	[Fact]
	public void Steppers_clamp_each_step_to_min_and_max ()
	{
		GameObject go = new GameObject ("Steppers");
		go.SetActive (false);
		IntOldSchoolSlider ints = go.AddComponent<IntOldSchoolSlider> ();
		FloatOldSchoolSlider floats = go.AddComponent<FloatOldSchoolSlider> ();
		ints.editField = go.AddComponent<InputField> ();
		floats.editField = go.AddComponent<InputField> ();
		ints.startValue = 105;
		floats.startingValue = 14.5f;
		go.SetActive (true);

		ints.BigInc ();
		ints.SmallInc ();
		// From 105, a big and a small step clamp at 110. A big and a small step down then give 99,
		// so the steps are 10 and 1.
		Assert.Equal (110, ints.Value);
		ints.BigDec ();
		ints.SmallDec ();
		Assert.Equal (99, ints.Value);
		for (int i = 0; i < 10; ++i)
			ints.BigDec ();
		ints.SmallDec ();
		// Ten big steps down stop at 0 rather than going negative.
		Assert.Equal (0, ints.Value);
		ints.editField.text = "500";
		ints.OnEndEdit ();
		// Ending an edit past the maximum rewrites the field to 110.
		Assert.Equal ("110", ints.editField.text);

		floats.SmallInc ();
		Assert.Equal (15f, floats.Value);
		floats.BigDec ();
		floats.BigDec ();
		floats.SmallDec ();
		// The float stepper also stops at 0 and shows it with one decimal, and two big steps up
		// from there stop at 15.
		Assert.Equal ("0.0", floats.editField.text);
		floats.BigInc ();
		floats.BigInc ();
		Assert.Equal (15f, floats.Value);
	}

	[Fact]
	public void Formatter_escapes_all_but_ascii_letters_and_digits_and_clamps_to_255 ()
	{
		// Each byte of the UTF-8 encoding is escaped, so û becomes %C3%BB, é becomes %C3%A9, a
		// space %20 and the newline %0A.
		Assert.Equal ("Br%C3%BBl%C3%A9%202%0A", TextFormatter.EscapeNonAlphaNumChars ("Brûlé 2\n"));
		// Text over 255 characters is cut to its first 255, and shorter text is returned
		// unchanged.
		Assert.Equal (new string ('a', 255), TextFormatter.ClampMailto (new string ('a', 300)));
		Assert.Equal ("short", TextFormatter.ClampMailto ("short"));
	}
}
