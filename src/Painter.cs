/*
 * Lets the user paint on a 256×512 texture shown in a RawImage, in brush, eraser or threaded fill
 * mode. Pointer events pull the texture into _workingData, stamp discs into that array and write
 * it back. Fills write into the same array from FillTask threads, and Update mirrors that array
 * each frame. Each finished stroke or fill pushes a copy of the pixels onto a bounded undo list.
 * Changes raise onTextureChanged at most once per TextureComparator.timeToWait seconds. _maskData
 * comes from SetMaskTexture and limits fills.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections.Generic;

public class Painter : EventTrigger
{
	protected EPainterMode _mode;
	internal EPainterMode Mode { get { return _mode; }  set { _mode = value; } }

	internal int brushSize = 10;
	internal Color currentColor = Color.yellow;
	/// <summary>
	/// Opaque white; ResetTexture fills the canvas with it and the eraser paints it.
	/// </summary>
	protected Color _erasingColor = new Color(1, 1, 1 , 1);
	protected TextureWorkingData _workingData;
	protected TextureWorkingData _maskData;
	internal Color EraseColor {get {return _erasingColor;}}
	protected Texture2D _paintedTexture;
	internal TextureCallBack onTextureChanged;

	protected Vector2 botLeftScreenPos = Vector2.zero;
	protected Vector2 topRightScreenPos = Vector2.zero;

	/// <summary>
	/// Set by OnFillComplete on a worker thread; Update consumes it on the main thread to apply and
	/// record the filled pixels.
	/// </summary>
	protected bool _needsTextureUpdate;
	/// <summary>
	/// Marks a change that has not yet been reported through onTextureChanged.
	/// </summary>
	protected bool _needsToRecomputeAreas;

	/// <summary>
	/// PushState drops the oldest entry only when the list holds more than this, so up to 11 states
	/// are kept.
	/// </summary>
	protected int MaxUndoStack = 10;
	protected LinkedList<Color[]> _previousStates = new LinkedList<Color[]>();//Used to know the current state of the data
	public ToggleSelectable zonesToggle;
	protected RawImage textureToPaint;
	protected Vector2 _lastTouchPosition = Vector2.zero;
	protected RectTransform _rect;
	protected float _timer;

	internal static int PaintTexWidth { get { return 256; } } //Doit être égale à la largeur des textures en BDD
	internal static int PaintTexHeight { get { return 512; } } //Doit être égale à la longueur des textures en BDD
	protected int UiHeight { get { return 1920; } }	//Attention, lié au calscaler
	/// <summary>
	/// Reference width for the current aspect ratio; for example, a 1080×2160 screen gives
	/// ceil(1920×1080/2160) = 960.
	/// </summary>
	protected int UiWidth {get { return Mathf.CeilToInt((float)UiHeight*Screen.width/Screen.height ); } }
	protected FillTask _fillTask;

	public bool isFaceAvant;

	void Awake()
	{
		// ResetTexture already pushes a state, so the history starts with two identical entries.
		if (_paintedTexture == null) //Only create a new tex in Awake
		{
			PrepareTexture ();
			ResetTexture (true);
			PushState ();
		}
	}

	void PrepareTexture()
	{
		_paintedTexture = new Texture2D (PaintTexWidth, PaintTexHeight);
	}

	void Start()
	{
		textureToPaint = GetComponent <RawImage> ();
		_rect = textureToPaint.transform as RectTransform;
		// Converts the rect to screen pixels once: corners are taken relative to the
		// reference-canvas centre and then scaled by screen size over reference size. For example,
		// with UiWidth 960 on a 1080×2160 screen, a centred 400×800 rect has bottom-left (280,560)
		// in reference units and (315,630) on screen.
		Vector2 mainBodyPos = new Vector2(UiWidth/2f, UiHeight/2f);
		mainBodyPos += _rect.anchoredPosition;
		Vector2 bottomLeft = mainBodyPos + new Vector2 (_rect.rect.xMin, _rect.rect.yMin);
		Vector2 topRight = mainBodyPos + new Vector2 (_rect.rect.xMax, _rect.rect.yMax);
		botLeftScreenPos = new Vector2 (bottomLeft.x / UiWidth * Screen.width, bottomLeft.y / UiHeight * Screen.height);
		topRightScreenPos = new Vector2 (topRight.x / UiWidth * Screen.width, topRight.y / UiHeight * Screen.height);
		textureToPaint.texture = _paintedTexture;
	}
	
	void Update()
	{
		if (_needsTextureUpdate)
		{
			UpdateTexture ();
		}
		else if (_fillTask != null) //Update the ui each frame
		{
			_paintedTexture.SetPixels (_workingData.color);
			_paintedTexture.Apply ();
		}
		_timer += Time.deltaTime;
		// _timer keeps growing while nothing changes, so the first change after a pause is
		// reported on the next frame; later changes wait for timeToWait after the last report.
		if (_needsToRecomputeAreas && _timer > TextureComparator.timeToWait)
		{
			_timer = 0;
			if(onTextureChanged!=null)
				onTextureChanged (_paintedTexture, isFaceAvant);
			_needsToRecomputeAreas = false;
		}
	}

	void UpdateTexture()
	{
		_paintedTexture.SetPixels(_workingData.color);
		_paintedTexture.Apply();
		// Only the fill path reaches this with the flag set, so single drag events are not
		// recorded; OnPointerUp pushes finished strokes instead.
		if (_needsTextureUpdate)
		{
			PushState();
		}
		_needsTextureUpdate = false;
		_needsToRecomputeAreas = true;
	}

	public override void OnDrag(PointerEventData eventData)
	{
		Vector2 touchPos = eventData.position;
		if (Mode == EPainterMode.Brush)
		{
			// Reloads from the texture first so strokes build on the displayed pixels, including
			// after Undo, which writes only the texture.
			UpdateWorkingData();
			Interpolate(touchPos);
			DrawAt (touchPos);
			UpdateTexture();
		}
		else if (Mode == EPainterMode.Eraser)
		{
			UpdateWorkingData();
			Interpolate(touchPos);
			EraseAt (touchPos);
			UpdateTexture();
		}
		_lastTouchPosition = touchPos;
	}


	public override void OnPointerDown(PointerEventData eventData)
	{
		Vector2 touchPos = eventData.position;
		if (Mode == EPainterMode.Brush)
		{
			UpdateWorkingData();
			DrawAt (touchPos);
			UpdateTexture();
		}
		else if (Mode == EPainterMode.Eraser)
		{
			UpdateWorkingData();
			EraseAt (touchPos);
			UpdateTexture();
		}
		else if(Mode == EPainterMode.Fill)
		{
			UpdateWorkingData();
			// Nothing is written to the texture here; Update applies and records the result once
			// the fill threads finish.
			Fill(touchPos, currentColor);
		}
		_lastTouchPosition = touchPos;
	}

	public override void OnPointerUp(PointerEventData eventData)
	{
		Vector2 touchPos = eventData.position;
		if (Mode == EPainterMode.Brush)
		{
			UpdateWorkingData();
			Interpolate(touchPos);
			DrawAt (touchPos);
			UpdateTexture();
			PushState();
		}
		else if (Mode == EPainterMode.Eraser)
		{
			UpdateWorkingData();
			Interpolate(touchPos);
			EraseAt(touchPos);
			UpdateTexture();
			PushState();
		}
	}

	/// <summary>
	/// Stamps along the path from the last touch in steps of brushSize screen pixels, with at least
	/// 1, so fast drags leave no gaps. For example, brushSize 10 from (0,0) to (35,0) stamps at x =
	/// 10, 20 and 30, and the caller then stamps at 35.
	/// </summary>
	void Interpolate(Vector2 touchPos)
	{
		Vector2 dist = (touchPos - _lastTouchPosition);

		int distBetweenBrush = Mathf.Max (brushSize, 1);
		while (dist.magnitude > distBetweenBrush)
		{
			_lastTouchPosition = Vector2.MoveTowards(_lastTouchPosition, touchPos, distBetweenBrush);
			if (Mode == EPainterMode.Brush)
			{
				DrawAt (_lastTouchPosition);
			}
			else if (Mode == EPainterMode.Eraser)
			{
				EraseAt (_lastTouchPosition);
			}
			dist = touchPos - _lastTouchPosition;
		}
	}

	protected void EraseAt(Vector2 touchPos)
	{
		Paint (touchPos, _erasingColor, brushSize);
	}

	protected void DrawAt(Vector2 touchPos)
	{
		Paint (touchPos, currentColor, brushSize);
	}

	/// <summary>
	/// Touches outside the on-screen rect are ignored. Inside it, the position maps to 0..1 across
	/// the rect and then to a texture pixel; for example, halfway across a 256-wide texture gives x
	/// = 128. Offsets past an edge are clamped onto the border, so a disc that overhangs the edge
	/// paints the border pixels it reaches.
	/// </summary>
	protected void Paint(Vector2 touchPos, Color a_color, int a_size)
	{
		if (touchPos.x >= botLeftScreenPos.x && touchPos.x <= topRightScreenPos.x && touchPos.y >= botLeftScreenPos.y && touchPos.y <= topRightScreenPos.y)
		{
			Vector2 uvPos = Vector2.zero;
			uvPos.x = Mathf.InverseLerp (botLeftScreenPos.x, topRightScreenPos.x, touchPos.x);
			uvPos.y = Mathf.InverseLerp (botLeftScreenPos.y, topRightScreenPos.y, touchPos.y);
			Coord interactCoord = new Coord(Mathf.RoundToInt(uvPos.x*_workingData.width), Mathf.RoundToInt(uvPos.y * _workingData.height));

			Vector2 center = new Vector2 (interactCoord.x, interactCoord.y);
			Vector2 pixel = new Vector2 (interactCoord.x, interactCoord.y);
			int pixelX = 0;
			int pixelY = 0;
			for(var i = -brushSize; i <= a_size; i++)
			{
				for(var j = -brushSize; j <= a_size; j++)
				{
					pixelX = Mathf.Clamp(interactCoord.x + i, 0, _workingData.width-1);
					pixelY = Mathf.Clamp(interactCoord.y + j, 0, _workingData.height-1);
					pixel.x = pixelX;
					pixel.y = pixelY;
					if (Vector2.Distance(center, pixel) <= a_size)
					{
						_workingData.SetColorAtXY (pixelX,pixelY,a_color);
					}
				}
			}
		}
	}

	protected void Fill(Vector2 touchPos, Color a_color)
	{
		if (touchPos.x >= botLeftScreenPos.x && touchPos.x <= topRightScreenPos.x && touchPos.y >= botLeftScreenPos.y && touchPos.y <= topRightScreenPos.y)
		{
			UpdateWorkingData ();
			Vector2 uvPos = Vector2.zero;
			uvPos.x = Mathf.InverseLerp (botLeftScreenPos.x, topRightScreenPos.x, touchPos.x);
			uvPos.y = Mathf.InverseLerp (botLeftScreenPos.y, topRightScreenPos.y, touchPos.y);
			Coord interactCoord = new Coord(Mathf.RoundToInt(uvPos.x*_workingData.width), Mathf.RoundToInt(uvPos.y * _workingData.height));

			Color colorToReplace = _workingData.GetColorAtCoord (interactCoord);
			// A zone colour with alpha 0 tells FillTask to ignore zones; otherwise the fill stays
			// within the mask colour found at the tapped pixel.
			Color zoneColor = Color.white;
			if (zonesToggle.IsSelected)
				zoneColor = _maskData.GetColorAtCoord (interactCoord);
			else
				zoneColor.a = 0;

			_fillTask = new FillTask ();
			_fillTask.onFillComplete += OnFillComplete;
			if (colorToReplace != a_color)
			{
				_fillTask.Run (ref _workingData, _maskData, interactCoord, colorToReplace, currentColor, zoneColor);
			}
		}
	}

	/// <summary>
	/// Called on a FillTask thread, so it only sets fields; Update makes the texture calls on the
	/// main thread.
	/// </summary>
	void OnFillComplete ()
	{
		_needsTextureUpdate = true;
		_fillTask = null;
	}

	/// <summary>
	/// Replaces the working colours with a blank canvas and restarts the undo history with one
	/// state. With a_updateTexture false the texture is not written, so that state holds the
	/// texture's current pixels, not the blank ones.
	/// </summary>
	internal void ResetTexture(bool a_updateTexture = true)
	{
		if (_paintedTexture == null)
			PrepareTexture ();
		_workingData.color = new Color[_paintedTexture.width * _paintedTexture.height];
		for (int i = 0; i < _workingData.color.Length; ++i)
		{
			_workingData.color [i] = _erasingColor;
		}
		if(a_updateTexture)
			UpdateTexture ();

		_previousStates.Clear (); // We reset the buffer
		PushState ();
	}

	void UpdateWorkingData()
	{
		_workingData.color = _paintedTexture.GetPixels ();
		_workingData.width = _paintedTexture.width;
		_workingData.height = _paintedTexture.height;
	}

	/// <summary>
	/// FillTask indexes these with paint-texture coordinates and the mask's own width, so the mask
	/// needs the same size as the paint texture.
	/// </summary>
	internal void SetMaskTexture(Texture2D a_texture)
	{
		_maskData.color = a_texture.GetPixels ();
		_maskData.width = a_texture.width;
		_maskData.height = a_texture.height;
	}

	internal void Undo()
	{
		PopState();
	}

	protected void PopState()
	{
		// The last entry is the current picture. It is removed only if an earlier entry remains,
		// so undo never empties the list and at the oldest state it simply reapplies that state.
		if (_previousStates.Count > 1)
		{
			_previousStates.RemoveLast ();
		}
		_paintedTexture.SetPixels (_previousStates.Last.Value);
		_paintedTexture.Apply ();
		_needsToRecomputeAreas = true;
	}

	void PushState()
	{
		if (_previousStates.Count > MaxUndoStack)
		{
			_previousStates.RemoveFirst();
		}
		// Sized from the constants, so the texture must be 256×512 for the copy to fit.
		Color[] state = new Color[PaintTexWidth * PaintTexHeight];
		Color[] lastColors = _paintedTexture.GetPixels ();

		for (int i = 0; i < lastColors.Length; ++i)
		{
			state [i] = lastColors [i]; //We don't want any refence to the last colors. Smart eraser don't work without it
		}
		_previousStates.AddLast(state);
	}
}
