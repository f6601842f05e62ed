// Stand-in for the Unity editor's two scene files, not those scenes: it builds the objects, the
// components, the values a scene would hold and the Inspector's wiring, with the real classes of src/.
// The masks are blank placeholders: ten bands of zone colours, head at the top, foot at the bottom.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using SmartLocalization.Editor;

public static class Scenes
{
	/// <summary>
	/// One colour a zone, in EBodyParts order.
	/// </summary>
	static readonly Color[] zoneColors = {
		new Color (1, 0, 0), new Color (0, 1, 0), new Color (0, 0, 1), new Color (1, 1, 0), new Color (1, 0, 1),
		new Color (0, 1, 1), new Color (0.5f, 0, 0), new Color (0, 0.5f, 0), new Color (0, 0, 0.5f), new Color (0.5f, 0.5f, 0)
	};

	static readonly Color firstDegreeColor = new Color (1, 0.92156863f, 0.015686275f);
	static readonly Color secondDegreeColor = new Color (1, 0.5f, 0);
	static readonly Color thirdDegreeColor = new Color (0.6f, 0, 0);

	/// <summary>
	/// Texture row y (from the bottom) lies in zone 9 - y * 10 / 512: the head is rows 461 to 511.
	/// </summary>
	static int ZoneOfRow (int a_y)
	{
		return 9 - a_y * 10 / Painter.PaintTexHeight;
	}

	public static void SplashScene ()
	{
		// Only a bare object named EventSystem is made here, with no EventSystem component: the
		// player checks this name with GameObject.Find to decide whether click, type, slide and
		// pointer commands get through.
		new GameObject ("EventSystem");
		Button splash = Clickable ("Splash", null, null);
		splash.onClick.AddListener (splash.gameObject.AddComponent<Splashscreen> ().Skip);
	}

	public static void MainScene ()
	{
		AppManager app = new GameObject ("AppManager").AddComponent<AppManager> ();
		TextureManager textures = new GameObject ("TextureManager").AddComponent<TextureManager> ();
		TextureComparator comparator = new GameObject ("TextureComparator").AddComponent<TextureComparator> ();
		textures.brulureCalculator = new GameObject ("BrulureCalculator").AddComponent<BrulureCalculator> ();
		app.eventSystemGo = new GameObject ("EventSystem");
		app.textureManager = textures;
		textures.appManager = app;
		textures.textureComparator = comparator;
		comparator.bodyColors = new BodyParts {
			head = zoneColors [0], neck = zoneColors [1], hands = zoneColors [2], forearms = zoneColors [3], arms = zoneColors [4],
			torso = zoneColors [5], pelvis = zoneColors [6], thigh = zoneColors [7], calves = zoneColors [8], foot = zoneColors [9]
		};
		comparator.masks = new Masks { babyFront = Mask (), babyBack = Mask (), guyFront = Mask (), guyBack = Mask () };

		GameObject result = new GameObject ("ResultPanel");
		Label ("Title", result, "").gameObject.AddComponent<LocalizedText> ().localizedKey = "PAGE_ONE_TITLE";
		app.sliderAge = IntSlider ("Age", result, 0, 110, 30);
		app.sliderWeight = IntSlider ("Weight", result, 1, 250, 70);
		app.sliderHeight = IntSlider ("Height", result, 30, 250, 170);
		Slider parkland = Range ("ParklandSlider", result, 1, 10, 4);
		app.sliderParkland = parkland.gameObject.AddComponent<CustomFloatSlider> ();
		app.sliderParkland.slider = parkland;
		app.sliderParkland.inputField = Input ("ParklandInput", result, "4");

		app.burnResult = result.AddComponent<ResultBurnZone> ();
		app.burnResult.resultFirstDegres = Label ("ResultFirst", result, "");
		app.burnResult.resultSecondDegres = Label ("ResultSecond", result, "");
		app.burnResult.resultThirdDegres = Label ("ResultThird", result, "");
		app.burnResult.surfaceBurnedLabel = Label ("SurfaceBurned", result, "");
		app.parklandResult = result.AddComponent<ResultParkland> ();
		app.parklandResult.h0_h8 = Label ("ParklandH0H8", result, "");
		app.parklandResult.h8_h24 = Label ("ParklandH8H24", result, "");
		app.parklandResult.total = Label ("ParklandTotal", result, "");
		GameObject carvajal = Child ("Carvajal", result);
		app.carvajalResult = carvajal.AddComponent<ResultCarvajal> ();
		app.carvajalResult.layoutParent = carvajal.AddComponent<HorizontalLayoutGroup> ();
		app.carvajalResult.h0_h8 = Label ("CarvajalH0H8", carvajal, "");
		app.carvajalResult.h8_h24 = Label ("CarvajalH8H24", carvajal, "");
		app.carvajalResult.total = Label ("CarvajalTotal", carvajal, "");
		app.parkCarvaInfos = Label ("CalculInfos", result, "");
		Clickable ("Share", result, app.OnSendMailPressed);

		SelectableButtonFlag french = Selectable<SelectableButtonFlag> ("French", result);
		SelectableButtonFlag english = Selectable<SelectableButtonFlag> ("English", result);
		GameObject languages = Child ("Languages", result);
		ToggleSelectableLenguage language = languages.AddComponent<ToggleSelectableLenguage> ();
		french.button.onClick.AddListener (language.OnButtonFrenchPressed);
		english.button.onClick.AddListener (language.OnButtonEnglishPressed);
		SingleSelectionGroup flags = languages.AddComponent<SingleSelectionGroup> ();
		flags.buttons = new SelectableButton[] { french, english };
		flags.selected = french;
		language.hotlineObjects = Label ("Hotline", result, "Burn centre hotline").gameObject;
		language.hotlineObjects.SetActive (false);
		Button webPage = Clickable ("WebPage", result, null);
		webPage.onClick.AddListener (webPage.gameObject.AddComponent<UrlWebPage> ().onButtonwebPage);

		ZonesSelection zones = Child ("ZoneButtons", result).AddComponent<ZonesSelection> ();
		zones.buttons = new SelectableZone[3];
		string[] zoneNames = { "ZoneHead", "ZoneTorso", "ZoneLegs" };
		for (int i = 0; i < zones.buttons.Length; ++i)
		{
			Button button = Clickable (zoneNames [i], zones.gameObject, null);
			zones.buttons [i] = button.gameObject.AddComponent<SelectZone> ();
			zones.buttons [i].button = button;
		}

		GameObject frontPanel = new GameObject ("FrontPanel");
		GameObject frontKidPanel = new GameObject ("FrontKidPanel");
		GameObject backPanel = new GameObject ("BackPanel");
		GameObject backKidPanel = new GameObject ("BackKidPanel");
		app.painters = new Painter[] { Chart ("FrontPainter", true), Chart ("BackPainter", false) };

		GameObject overlay = new GameObject ("DrawOverlay");
		app.colorSelectionGroup = Child ("Colors", overlay).AddComponent<ColorSelectionGroup> ();
		app.colorSelectionGroup.firstDegreeColor = firstDegreeColor;
		app.colorSelectionGroup.secondDegreeColor = secondDegreeColor;
		app.colorSelectionGroup.thirdDegreeColor = thirdDegreeColor;
		app.colorSelectionGroup.buttons = new SelectableButton[] {
			Selectable<ColorSelectableButton> ("FirstDegree", app.colorSelectionGroup.gameObject),
			Selectable<ColorSelectableButton> ("SecondDegree", app.colorSelectionGroup.gameObject),
			Selectable<ColorSelectableButton> ("ThirdDegree", app.colorSelectionGroup.gameObject)
		};
		app.colorSelectionGroup.selected = app.colorSelectionGroup.buttons [0];
		app.colorSelectionGroup.buttons [0].button.image.color = firstDegreeColor;
		app.colorSelectionGroup.buttons [1].button.image.color = secondDegreeColor;
		app.colorSelectionGroup.buttons [2].button.image.color = thirdDegreeColor;

		app.paintToolSelectionGroup = Child ("Tools", overlay).AddComponent<PaintToolSelectionGroup> ();
		app.paintToolSelectionGroup.buttons = new SelectableButton[] {
			Selectable<HideSelectableButton> ("Brush", app.paintToolSelectionGroup.gameObject, false),
			Selectable<HideSelectableButton> ("Fill", app.paintToolSelectionGroup.gameObject, false),
			Selectable<HideSelectableButton> ("Eraser", app.paintToolSelectionGroup.gameObject, false)
		};
		app.paintToolSelectionGroup.selected = app.paintToolSelectionGroup.buttons [0];

		Slider brushSize = Range ("BrushSize", overlay, 1, 50, 10);
		app.brushSizeWidget = brushSize.gameObject.AddComponent<BrushSizeSlider> ();
		app.brushSizeWidget.slider = brushSize;
		app.brushSizeWidget.previewImage = Child ("BrushPreview", overlay).AddComponent<Image> ();
		app.brushSizeWidget.sihouetteImage = Child ("Silhouette", overlay).AddComponent<Image> ();
		app.brushSizeWidget.sihouetteImage.rectTransform.sizeDelta = new Vector2 (512, 1024);
		brushSize.onValueChanged.AddListener (a_value => app.brushSizeWidget.OnValueChanged ());

		ToggleSelectable zonesToggle = Selectable<ToggleSelectable> ("Zones", overlay);
		zonesToggle.button.onClick.AddListener (zonesToggle.OnPressed);
		zonesToggle.frontZone = Child ("FrontZones", frontPanel);
		zonesToggle.faceZoneKid = Child ("FrontKidZones", frontKidPanel);
		zonesToggle.backZone = Child ("BackZones", backPanel);
		zonesToggle.backZoneKid = Child ("BackKidZones", backKidPanel);
		foreach (Painter painter in app.painters)
			painter.zonesToggle = zonesToggle;
		Clickable ("Clear", overlay, app.OnClearButtonPressed);
		Clickable ("Undo", overlay, app.OnUndoPressed);
		app.drawPageResult = Label ("DrawPageResult", overlay, "");

		app.exportCompletePopup = new GameObject ("ExportPopup");
		Clickable ("ClosePopup", app.exportCompletePopup, app.CloseExportCompletePopup);
		app.exportCompletePopup.SetActive (false);

		GameObject tabs = new GameObject ("Tabs");
		app.pageSelectionGroup = tabs.AddComponent<PageSelection> ();
		textures.pageSelection = app.pageSelectionGroup;
		app.pageSelectionGroup.drawOverlay = overlay;
		app.pageSelectionGroup.buttons = new SelectableOnglet[] {
			Tab<SelectableOnglet> ("TabResult", tabs, result, false),
			Tab<SelectPage> ("TabFront", tabs, frontPanel, true),
			Tab<SelectPage> ("TabBack", tabs, backPanel, true)
		};
		app.pageSelectionGroup.selected = app.pageSelectionGroup.buttons [0];
		GameObject[] kidPanels = { frontKidPanel, backKidPanel };
		for (int i = 0; i < 2; ++i)
		{
			SelectPage page = (SelectPage)app.pageSelectionGroup.buttons [i + 1];
			page.data = app;
			page.painter = app.painters [i];
			page.panelKid = kidPanels [i];
		}
	}

	/// <summary>
	/// A body chart: 512 x 1024 at the centre of the 1080 x 1920 screen, so texture pixel (x, y) lies at
	/// screen point (284 + 2x, 448 + 2y).
	/// </summary>
	static Painter Chart (string a_name, bool a_isFront)
	{
		GameObject chart = new GameObject (a_name);
		chart.AddComponent<RawImage> ();
		chart.transform.sizeDelta = new Vector2 (512, 1024);
		Painter painter = chart.AddComponent<Painter> ();
		painter.isFaceAvant = a_isFront;
		return painter;
	}

	static Texture2D Mask ()
	{
		Texture2D mask = new Texture2D (Painter.PaintTexWidth, Painter.PaintTexHeight);
		Color[] pixels = new Color[mask.width * mask.height];
		for (int i = 0; i < pixels.Length; ++i)
			pixels [i] = zoneColors [ZoneOfRow (i / mask.width)];
		mask.SetPixels (pixels);
		mask.Apply ();
		return mask;
	}

	static GameObject Child (string a_name, GameObject a_parent)
	{
		GameObject go = new GameObject (a_name);
		if (a_parent != null)
			go.transform.SetParent (a_parent.transform);
		return go;
	}

	static Text Label (string a_name, GameObject a_parent, string a_text)
	{
		Text label = Child (a_name, a_parent).AddComponent<Text> ();
		label.text = a_text;
		return label;
	}

	static Button Clickable (string a_name, GameObject a_parent, UnityAction a_onClick)
	{
		GameObject go = Child (a_name, a_parent);
		Button button = go.AddComponent<Button> ();
		button.image = go.AddComponent<Image> ();
		if (a_onClick != null)
			button.onClick.AddListener (a_onClick);
		return button;
	}

	static T Selectable<T> (string a_name, GameObject a_parent, bool a_hasImages = true) where T : SelectableButton, new()
	{
		Button button = Clickable (a_name, a_parent, null);
		T selectable = button.gameObject.AddComponent<T> ();
		selectable.button = button;
		if (a_hasImages)
		{
			selectable.imagePressed = Child (a_name + "Pressed", button.gameObject);
			selectable.imageNotPressed = Child (a_name + "NotPressed", button.gameObject);
		}
		return selectable;
	}

	static T Tab<T> (string a_name, GameObject a_tabs, GameObject a_panel, bool a_needsDrawOverlay) where T : SelectableOnglet, new()
	{
		T tab = Selectable<T> (a_name, a_tabs, false);
		tab.panel = a_panel;
		tab.selectionBar = Child (a_name + "Bar", tab.gameObject);
		tab.ongletActif = Child (a_name + "Active", tab.gameObject);
		tab.needsDrawOverlay = a_needsDrawOverlay;
		return tab;
	}

	static Slider Range (string a_name, GameObject a_parent, float a_min, float a_max, float a_value)
	{
		Slider slider = Child (a_name, a_parent).AddComponent<Slider> ();
		slider.minValue = a_min;
		slider.maxValue = a_max;
		slider.value = a_value;
		return slider;
	}

	static InputField Input (string a_name, GameObject a_parent, string a_text)
	{
		InputField input = Child (a_name, a_parent).AddComponent<InputField> ();
		input.text = a_text;
		return input;
	}

	/// <summary>
	/// A CustomIntSlider on its slider, with its input field beside it showing the slider's value.
	/// </summary>
	static CustomIntSlider IntSlider (string a_name, GameObject a_parent, int a_min, int a_max, int a_value)
	{
		Slider slider = Range (a_name + "Slider", a_parent, a_min, a_max, a_value);
		CustomIntSlider custom = slider.gameObject.AddComponent<CustomIntSlider> ();
		custom.slider = slider;
		custom.inputField = Input (a_name + "Input", a_parent, a_value.ToString ());
		return custom;
	}
}
