using UnityEngine;

[RequireComponent(typeof (SoundPlayer), typeof(AudioSource))]
// Класс предок описывающий работу интерфейса
public class ParentInterface : MonoBehaviour {
	// Режим работы интерфейса
	public InterfaceMode Mode;

	// Расположения элементов интерфейса, чтобы можно было удобно задавать позиционирование без расчетов
	protected Rect bannerRect, fullScreen, centerButton, centerLeftButton, centerRightButton, leftTopButton, rightTopButton, leftBottomButton, rightBottomButton, centerTextRect, leftTextRect, topTextRect;

	// Надписи внутри кнопок интерфейса Если это если это окно многоэкранное или экран то это текст ссылки куда можно перейти
	public string LeftUpText, CenterText;

	// Цвет шрифта
	public Color UserFontColor = Color.white;

	// Указатель на симовлику студии
	protected Texture2D Banner;

	// Отслеживать ли изменение разрешения экрана
	private bool DebugMode = true;
	
	// Запоминает старый размер экрана для отслеживания изменения разрешения (только в редакторе)
	private Rect lastScreen;

	// Возвращает коэффициент для шрифта
	protected float FontCoeff { get { return Interface.FontCoeff; } }
	// Возвращает цвет шрифта
	public Color FontColor { get { return Interface.FontColor; } }
	// Возвращает базовый цвет тени шрифта
	protected Color ShadowColor { get { return Interface.ShadowColor; } }
	// Возвращает размер теньегого смещения
	protected float ShadowShift { get { return Interface.ShadowShift; } }
	// Возвращает стиль кнопки по умолчанию
	protected GUIStyle defaultStyle { get { return Interface.defaultStyle; } }
	// Возвращает стиль текста по умолчанию
	protected GUIStyle TextStyle { get { return Interface.TextStyle; } }
	// Возвращает стиль текста тени по умолчанию
	protected GUIStyle ShadowTextStyle { get { return Interface.ShadowTextStyle; } }

	// Возвращает пользовательский шрифт
	public Font userFont {
		get { return Resources.Load("Fonts/" + Interface.UserFontName) as Font; }
	}

	public Rect CenterButton { get { return centerButton;} set { centerButton = value; } }
	public Rect CenterLeftButton {get {return centerLeftButton;} set {centerLeftButton = value;}}
	public Rect CenterRightButton {get {return centerRightButton;} set {centerRightButton = value;}}
	public Rect LeftTopButton { get { return leftTopButton;} set{ leftTopButton = value; } }
	public Rect RightTopButton { get { return rightTopButton;} set{ rightTopButton = value; } }
	public Rect LeftBottomButton { get { return leftBottomButton;} set{ leftBottomButton = value; } }
	public Rect RightBottomButton { get { return rightBottomButton;} set{ rightBottomButton = value; } }
	public Rect CenterTextRect { get { return centerTextRect;} set{ centerTextRect = value; } }
	public Rect LeftTextRect { get { return leftTextRect;} set{ leftTextRect = value; } }
	public Rect TopTextRect { get { return topTextRect;} set{ topTextRect = value; } }

	// Start вызывается один раз при интерфейса
	public virtual void Start () {
		// Применение выбранного пользователем цвета шрифта
		Interface.FontColor = UserFontColor;
		// Вызов настройки размеров интерфейса для каждого класса наследника
		ParentInit();
		// Инициализация класса наследника
		Init();
		// Если режим редактора
		if(DebugMode)
			// Сохранение старого размера экрана
			lastScreen = new Rect(0, 0, Screen.width, Screen.height);
	}

	public void DrawBanner() {
		// Если включен баннер
		if(Interface.BannerShow)
			GUI.DrawTexture(bannerRect, Banner, ScaleMode.StretchToFill);
	}

	// Обработка событий каждый кадр
	public virtual void Update() {
		// Если режим редактора
		if(DebugMode) {
			// Если размер экрана изменился
			if(Screen.width != lastScreen.width || Screen.height != lastScreen.height) {
				// Переинициализация констант настройки интерфейса
				Interface.Reinit();
				// Вызов настройки размеров интерфейса для каждого класса наследника
				ParentInit();
				// Инициализация класса наследника
				Init();
				// Запись нового размера в последний размер
				lastScreen = new Rect(0, 0, Screen.width, Screen.height);
			}
		}
	}
	
	// Инициализация интерфейса для каждого класса наследника
	private void ParentInit() {
		// Инициализация позиций элементов
		InitRects();
		// Установка звуков где надо
		SetSounds();
	}

	// Вызвается после Start и Awake, именно здесь лучше инициализировать интерфейс
	public virtual void Init () {
	}

	// Расстановка положений элементов интерфейса
	private void InitRects() {
		// Расположения баннера
		if(Interface.BannerShow)
			bannerRect = new Rect(0, Screen.height - Interface.bannerSizeY, Interface.bannerSizeX, Interface.bannerSizeY);
		// Расположения элементов интерфейса
		fullScreen = new Rect(0, 0, Screen.width, Screen.height - Interface.bannerSizeY);
		centerButton = new Rect(Screen.width / 2 - Interface.defaultButtonSizeX / 2, Screen.height / 2 - Interface.defaultButtonSizeY / 2, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		centerLeftButton = new Rect(centerButton.x - Interface.defaultButtonSizeX - Interface.defaultButtonSizeX / 2, centerButton.y , Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		centerRightButton = new Rect(centerButton.x + centerButton.width + Interface.defaultButtonSizeX / 2, centerButton.y, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		leftTopButton = new Rect(10, 10, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		rightTopButton = new Rect(Screen.width - Interface.defaultButtonSizeX - 10, 10, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		centerTextRect = new Rect(0, Screen.height / 2 - Interface.defaultButtonSizeY * 2.25f, Screen.width, Interface.defaultButtonSizeY * 2);
		leftTextRect = new Rect(Interface.defaultButtonSizeX / 8, Interface.defaultButtonSizeY / 8, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		topTextRect = new Rect(Screen.width / 2 - Interface.defaultButtonSizeX / 8, Interface.defaultButtonSizeY / 8, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		leftBottomButton = new Rect(10, fullScreen.height - Interface.defaultButtonSizeY - 10, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
		rightBottomButton = new Rect(fullScreen.width - Interface.defaultButtonSizeX - 10, fullScreen.height - Interface.defaultButtonSizeY - 10, Interface.defaultButtonSizeX, Interface.defaultButtonSizeY);
	}

	// Установка работы текущих звуков
	private void SetSounds() {
		// Если звуки выключены
		if(!SoundPlayer.Enabled) {
			// Поиск источников звука
			Object[] objs = FindObjectsOfType(typeof(AudioSource));
			foreach(Object obj in objs) {
				AudioSource aS = (AudioSource)obj;
				if(aS.GetComponent<MusicPlayer>() == null)
					aS.enabled = false;
			}
		}
	}

	// Создает лэйбл с тенью с выравниваем
	public void ShadowLabel(Rect rect, string text, TextAnchor anchor) {
		Interface.ShadowLabel(rect, text, anchor);
	}

	// Создает лэйбл с тенью
	public void ShadowLabel(Rect rect, string text) {
		Interface.ShadowLabel(rect, text);
	}

	// Создает лэйбл с тенью
	public void ShadowLabel(Rect rect, string text, GUIStyle style, GUIStyle shadow_style) {
		Interface.ShadowLabel(rect, text, style, shadow_style);
	}

	// Кнопка из 3 частей, для лучшей стлизации
	public bool DrawPartedButton(Rect centerRect, Texture2D leftPart, Texture2D rightPart, Texture2D centerPart, string text, float rightWidth) {
		return Interface.DrawPartedButton(centerRect, leftPart, rightPart, centerPart, text, rightWidth);
	}

	// Преобразует координаты перевернутой системы, в координты Rect
	public static Vector2 ConvertCoords(Vector2 source) {
		return new Vector2(source.x, Mathf.Abs(Screen.height - source.y));
	}
	
	// Возвращает координаты мыши в координатах Rect
	public static Vector2 GetMouseCoords() {
		return ConvertCoords(Input.mousePosition);
	}
	
	// Находится ли мышь поверх баннера
	public bool OnBanner() {
		return bannerRect.Contains(GetMouseCoords());
	}

	// Поиск игрового объекта по подстроке
	public bool FindObject(string subname) {
		foreach(Object obj in FindObjectsOfType(typeof(GameObject))) {
			GameObject go = (GameObject) obj;
			if(go.name.Contains(subname))
				return true;
		}
		return false;
	}

	// Поиск игрового объекта по подстроке
	public Object GetObject(string subname) {
		foreach(Object obj in FindObjectsOfType(typeof(GameObject))) {
			GameObject go = (GameObject) obj;
			if(go.name.Contains(subname))
				return go;
		}
		return null;
	}
	
	// Кнопка активного отжатия
	public bool RepeatButton (Rect rect, Texture2D texture) {
		return Interface.RepeatButton(rect, texture);
	}

	// Кнопка
	public bool Button (Rect rect, Texture2D texture, bool onEnd = false) {
		return Interface.Button(rect, texture, onEnd);
	}
}
