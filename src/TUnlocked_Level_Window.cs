using System;
using UnityEngine;
using UnityEngine.UI;

public class TUnlocked_Level_Window : MonoBehaviour {
  /// <summary>
  /// Cached window, found lazily by Instance or Off and cleared in OnDestroy so that a destroyed
  /// window is looked up again on the next access.
  /// </summary>
  private static TUnlocked_Level_Window FInstance;
  private RectTransform FSelf_RectTransform;
  private Button Cancel_Button;
  private Button OK_Button;
  private Text OK_Button_Text;
  private Text Message_Text;
  private RectTransform Content_Group;
  private Action FCancel_callback;
  private Action FOK_callback;

  public static TUnlocked_Level_Window Instance {
    get {
      if (FInstance == null) {
        if (FInstance == null) {
          // Looks the window up by the object name "Unlocked_Level_Window"; the result is cached
          // only when the field is still null.
          FInstance = THelper.Get_Component<TUnlocked_Level_Window>("Unlocked_Level_Window", false);
        }
        return FInstance;
      } else {
        return FInstance;
      }
    }
  }

  public static bool Is_Active {
    get {
      // Reports false instead of looking the window up when nothing is cached yet.
      if (FInstance == null) {
        return false;
      }
      return FInstance.gameObject.activeSelf;
    }
  }

  public static void Off() {
    // Unlike Is_Active, this tries the lookup first so it can hide a window that was never
    // accessed; if none is found it does nothing.
    if (FInstance == null) {
      FInstance = THelper.Get_Component<TUnlocked_Level_Window>("Unlocked_Level_Window", false);
      if (FInstance == null) {
        return;
      }
    }
    FInstance.gameObject.SetActive(false);
  }

  void Awake() {
    FSelf_RectTransform = GetComponent<RectTransform>();

    Cancel_Button = THelper.GetChild_Component<Button>(gameObject, "Cancel_Button", true);
    // Each button runs its stored callback before hiding the window; the callback is not cleared
    // afterwards and stays until the next Show replaces it.
    Cancel_Button.onClick.AddListener(() => {
      if (FCancel_callback != null) { FCancel_callback(); }
      Debug.Log("!!!");
      Hide();
    });
    OK_Button = THelper.GetChild_Component<Button>(gameObject, "OK_Button", true);
    OK_Button.onClick.AddListener(() => {
      if (FOK_callback != null) { FOK_callback(); }
      Debug.Log("!!!");
      Hide();
    });
    OK_Button_Text = THelper.GetChild_Component<Text>(gameObject, "OK_Button_Text", true);
    Message_Text = THelper.GetChild_Component<Text>(gameObject, "Message_Text", true);
    Content_Group = THelper.GetChild_Component<RectTransform>(gameObject, "Content_Group", true);
  }

  void Start() {
  }

  void Update() {
    // Escape goes through the cancel button's own click handler, so it runs the cancel callback
    // and hides the window exactly like a click.
    if (Input.GetKeyDown(KeyCode.Escape)) {
      Cancel_Button.onClick.Invoke();
    }
  }

  public void OnDestroy() {
    FInstance = null;
  }

  public void Show(Action _ok_callback = null, Action _cancel_callback = null) {
    var _rectTransform = gameObject.GetComponent<RectTransform>();
    _rectTransform.anchorMax = new Vector2(1, 1);
    _rectTransform.anchorMin = new Vector2(0, 0);
    // Stretches the window over its parent except for a strip of THelper.AD_Height at the top;
    // SetAsLastSibling then draws it above its siblings.
    _rectTransform.offsetMax = new Vector2(0, -THelper.AD_Height);
    _rectTransform.offsetMin = new Vector2(0, 0);
    _rectTransform.SetAsLastSibling();

    // Passing null for either callback makes that button only hide the window.
    FCancel_callback = _cancel_callback;
    FOK_callback = _ok_callback;

    // Both texts are reloaded from the menu text entries by index on every Show.
    Message_Text.text = TText_Datas.Instance.Get_Menu_Text(39);
    OK_Button_Text.text = TText_Datas.Instance.Get_Menu_Text(5);
    gameObject.SetActive(true);
  }

  public void Hide() {
    gameObject.SetActive(false);
  }
}
