/*
 * Runs the burn-drawing screen. It connects the drawing tools, the color picker, the brush size
 * widget and the patient sliders to the painters and to a background recalculation, and pushes
 * each new BurnedData into the result widgets. Drawing options go to every painter, while clear
 * and undo act only on the painter of the selected page. Age, weight, height and parkland changes
 * each start a thread that runs textureManager.CallCalculator, and SetResult takes a new result
 * and redraws the displays. Export walks three pages, saves a screenshot of each, then passes the
 * image paths to an Android share call.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Threading;
using SmartLocalization;

public class AppManager : MonoBehaviour
{
	public GameObject eventSystemGo;
	public PageSelection pageSelectionGroup;
	public GameObject exportCompletePopup;

	[Header("Painter")]
	public Painter[] painters;

	[Header("Drawing options")]
	public PaintToolSelectionGroup paintToolSelectionGroup;
	public ColorSelectionGroup colorSelectionGroup;
	public BrushSizeSlider brushSizeWidget;

	[Header("Specification")]
	public CustomIntSlider sliderAge;
	public CustomIntSlider sliderWeight;
	public CustomIntSlider sliderHeight;
	public CustomFloatSlider sliderParkland;

	[Header("Result display")]
	public ResultParkland parklandResult;
	public ResultCarvajal carvajalResult;
	public ResultBurnZone burnResult;
	public Text drawPageResult;
	public Text parkCarvaInfos;

	[Header("Utils")]
	public TextureManager textureManager;
	public SurfacesCalculator surfaceCalculator;

	private BurnedData _currentBurnDatas;

	internal AppRuntimeDatas appDatas;

	/// <summary>
	/// Last seen value of IsKid. OnAgeModified compares against it to detect a crossing of
	/// ageToChangeView; it starts false.
	/// </summary>
	protected bool _isKid;
	public int ageToChangeView = 2; // same view for 2 years old or younger

	/// <summary>
	/// Ages at or below this show the Carvajal result and put "10" in the info text; older ages put
	/// "15-20".
	/// </summary>
	public int ageToShowCarvajal = 17;

	protected bool didSave;

	/// <summary>
	/// Blocks a second export while the three screenshots are being taken; it is cleared after the
	/// third.
	/// </summary>
	protected bool _isExporting;
	/// <summary>
	/// Screenshot paths in capture order: Result, Face, Back. The first empty slot marks which
	/// capture comes next.
	/// </summary>
	protected string[] _imagesPath;

	/// <summary>
	/// Page buttons[1] maps to painters[0]; any other selection, including buttons[0] and
	/// buttons[2], maps to painters[1].
	/// </summary>
	internal Painter CurrentPainter
	{
		get
		{
			if (this.pageSelectionGroup.selected == this.pageSelectionGroup.buttons [1])
				return this.painters [0];
			else
				return this.painters [1];
		}
	}

	/// <summary>
	/// With the default of 2, ages 0 to 2 count as kid and age 3 does not.
	/// </summary>
	public bool IsKid { get { return sliderAge.Value <= ageToChangeView;} }
	public bool NeedsCarvajal { get { return sliderAge.Value <= ageToShowCarvajal;} }
	public BurnedData CurrentBurnDatas { get{ return _currentBurnDatas;} }

	/// <summary>
	/// Builds appDatas first, because the closing SetResult call refreshes it. It then subscribes
	/// the handlers and seeds each painter with the widget's start size and selected color.
	/// surfaceCalculator must also exist before that last call, since SetResult reads it.
	/// </summary>
	void Awake ()
	{
        appDatas = new AppRuntimeDatas (this);

		paintToolSelectionGroup.onBrushSelected += OnBrushSelected;
		paintToolSelectionGroup.onEraserSelected += OnEraserSelected;
		paintToolSelectionGroup.onFillSelected += OnFillSelected;
		colorSelectionGroup.onColorSelected += OnColorSelected;
		sliderAge.onValueChanged += OnAgeModified;
		// The age slider carries two handlers, which run in the order added: the view check first,
		// then the recalculation.
		sliderAge.onValueChanged += OnSettingsChanged;
		sliderWeight.onValueChanged += OnSettingsChanged;
		sliderHeight.onValueChanged += OnSettingsChanged;
		sliderParkland.onValueChanged += OnParklandModified;
		brushSizeWidget.onValueChanged += OnBrushSizeModified;
		LanguageManager.Instance.OnChangeLanguage += RefreshText;

		foreach (Painter p in this.painters)
		{
			p.brushSize = this.brushSizeWidget.startValue;
			p.currentColor = this.colorSelectionGroup.SelectedColor;
		}

		surfaceCalculator = new SurfacesCalculator (this);

		SetResult (BurnedData.Empty);
	}
	/// <summary>
	/// On a language change the calculator runs again on a new thread; the text is not rewritten
	/// here.
	/// </summary>
	private void RefreshText(LanguageManager lm){
        new Thread(textureManager.CallCalculator).Start();
	}

	/// <summary>
	/// _currentBurnDatas must be set before appDatas.Refresh, which reads CurrentBurnDatas;
	/// burnResult then reads the refreshed snapshot.
	/// </summary>
	internal void SetResult (BurnedData data)
	{
        _currentBurnDatas = data;
        appDatas.Refresh ();

		burnResult.SetResult (appDatas);

        SetParklandCarvajal ();

        // Shows the total burn percent beside the burned area in cm², grouped with spaces, e.g.
        // "12.3 % / 1 234 cm²" in French.
        drawPageResult.text = string.Format("{0} / {1} cm²", appDatas.burn.GetTotal(StringType.type), surfaceCalculator.SurfaceBruleeTotaleCM2 (data).ToString("#,0", AppRuntimeDatas.NumberFormat));
	}

    private void SetParklandCarvajal(){
        carvajalResult.Active (NeedsCarvajal);
		this.parkCarvaInfos.text = string.Format(LanguageManager.Instance.GetTextValue ("PAGE_ONE_CALCUL_INFOS"), NeedsCarvajal ? "10" : "15-20");
		carvajalResult.SetResult (surfaceCalculator.SCTm2, surfaceCalculator.SurfaceBruleeTotaleM2 (CurrentBurnDatas));
        // Parkland receives the weight, all[1] + all[2] (second and third degree in appDatas), and
        // the parkland slider value.
        parklandResult.SetResult(sliderWeight.Value, CurrentBurnDatas.all[1] + CurrentBurnDatas.all[2], sliderParkland.Value);
    }

    private bool ShouldBeTraited(BurnedData data){
		return data.all[1] + data.all[2] >= 0.2f || data.all[1] + data.all[2] >= 0.1f && (sliderAge.Value <= 10 || sliderAge.Value >= 60);
	}

	/// <summary>
	/// Every painter receives the color, and the brush preview is tinted with it.
	/// </summary>
	void OnColorSelected (Color a_color)
	{	
		foreach (Painter p in this.painters)
		{
			p.currentColor = a_color;
		}
		this.brushSizeWidget.SetColor (a_color);
	}

	void OnBrushSelected ()
	{
		foreach (Painter p in this.painters)
		{
			p.Mode = EPainterMode.Brush;
		}
		this.brushSizeWidget.SetColor (painters[0].currentColor);
	}

	/// <summary>
	/// The preview uses painters[0]'s EraseColor instead of the current color.
	/// </summary>
	void OnEraserSelected ()
	{
		foreach (Painter p in this.painters)
		{
			p.Mode = EPainterMode.Eraser;
		}
		this.brushSizeWidget.SetColor (painters[0].EraseColor);
	}

	void OnFillSelected ()
	{
		foreach (Painter p in this.painters)
		{
			p.Mode = EPainterMode.Fill;
		}
		this.brushSizeWidget.SetColor (painters[0].currentColor);
	}

	/// <summary>
	/// Only the painter of the visible page is reset.
	/// </summary>
	public void OnClearButtonPressed ()
	{
		CurrentPainter.ResetTexture (true);
	}

	void OnBrushSizeModified (int a_size)
	{
		foreach (Painter p in this.painters)
		{
			p.brushSize = a_size;
		}
	}

	public void OnUndoPressed ()
	{
		CurrentPainter.Undo ();
	}

	/// <summary>
	/// Resets every painter and clears textureManager only when the age crosses ageToChangeView,
	/// e.g. 2 to 3 or 5 to 1; a change from 3 to 5 leaves drawings alone. Because _isKid starts
	/// false, the first call with an age of 2 or less also resets.
	/// </summary>
	protected void OnAgeModified (int a_value)
	{
		if ((_isKid && !IsKid) || (!_isKid && IsKid))
		{
			foreach (Painter p in this.painters)
			{
				p.ResetTexture (true);
			}
			textureManager.Clear ();
		}
		_isKid = IsKid;
	}

	/// <summary>
	/// Each change starts a new thread; nothing here waits for or cancels an earlier one.
	/// </summary>
	protected void OnSettingsChanged (int a_value)
	{
		new Thread(textureManager.CallCalculator).Start();
	}

	protected void OnParklandModified(float a_value){
		new Thread(textureManager.CallCalculator).Start();
	}

	/// <summary>
	/// Disables the event system so input cannot change the page during capture, then takes the
	/// Result shot. The remaining shots chain through OnScreenShotTaken.
	/// </summary>
	public void OnSendMailPressed ()
	{
		if (!_isExporting)
		{
			eventSystemGo.SetActive (false);
			_isExporting = true;
			_imagesPath = new string[3];
			ScreenshotManager.SaveScreenshot ("Result", "GrandsBrules", "jpg");
			ScreenshotManager.OnScreenshotSaved += OnScreenShotTaken;
		}
	}

	/// <summary>
	/// Fills the first empty path slot. After Result it switches to buttons[1] and captures Face;
	/// after Face it switches to buttons[2] and captures Back. After Back it unsubscribes, restores
	/// input, returns to buttons[0] and shares all three paths.
	/// </summary>
	protected void OnScreenShotTaken (string a_path)
	{

		if (string.IsNullOrEmpty (_imagesPath [0]))
		{	
			_imagesPath [0] = a_path;
			this.pageSelectionGroup.OnButtonPressed (this.pageSelectionGroup.buttons [1]);
			ScreenshotManager.SaveScreenshot ("Face", "GrandsBrules", "jpg");
		} else if (string.IsNullOrEmpty (_imagesPath [1]))
		{	
			_imagesPath [1] = a_path;
			this.pageSelectionGroup.OnButtonPressed (this.pageSelectionGroup.buttons [2]);
			ScreenshotManager.SaveScreenshot ("Back", "GrandsBrules", "jpg");
		} else if (string.IsNullOrEmpty (_imagesPath [2]))
		{	
			_imagesPath [2] = a_path;
			ScreenshotManager.OnScreenshotSaved -= OnScreenShotTaken;
			_isExporting = false;
			eventSystemGo.SetActive (true);

			this.pageSelectionGroup.OnButtonPressed (this.pageSelectionGroup.buttons [0]);

			AndroidJavaClass jclass = new AndroidJavaClass ("com.selmelix.bfshareintent.ShareIntentUtils");

			// The finally block releases the Java class handle even if the share call throws; the
			// popup appears only if the call returned.
			try
			{
				jclass.CallStatic ("SharePlainTextWithImages", LanguageManager.Instance.GetTextValue("SHARE_SUBJECT"), LanguageManager.Instance.GetTextValue("SHARE_TITLE"), LanguageManager.Instance.GetTextValue("SHARE_CONTENT"), _imagesPath);
			} finally
			{
				jclass.Dispose ();
			}
			this.exportCompletePopup.SetActive (true);
		}
	}

	public void CloseExportCompletePopup(){
		this.exportCompletePopup.SetActive (false);
	}
}
