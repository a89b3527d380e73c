/// <summary>
/// Shows one role's two looks behind an animated curtain and lets the player buy or wear the second
/// look. OnShow loads the "UI_huanzhuang" scene. OnLoadLevel then fills the per-role ids, prices
/// and button sprites from the static clo, and IntisRole caches the curtain animation and shows the
/// base look. The look buttons run ActionPlay, which swaps the preview and stores the choice in
/// Curselclo; Buy and Use commit that choice through BuySucess. BtnControl and initUseBtnStatus
/// rebuild the Buy/Use buttons and "worn" markers from the saved role and clothes ids, and a
/// nonzero roleidtoGuide forces the first role's set.
/// </summary>
public class UI_ShowClothers : UIBase {
    /// <summary>
    /// Clothes id chosen through the look buttons: 0 for the base look (button 1) or clotherid[1]
    /// (button 2). Buy and Use act on this value.
    /// </summary>
    private int Curselclo;
    public UIButton[] Colthers;
    public UnityEngine.GameObject BuyBtn;
    public UnityEngine.GameObject UseBtn;
    public UILabel CloPrice;
    private UnityEngine.Animation animation;
    public UISprite Paytype;
    public UISprite ClothersOn1;
    public UISprite ClothersOn2;
    /// <summary>
    /// When nonzero, OnLoadLevel always loads the first role's set, BtnControl shows only Use, and
    /// BuySucess only raises IsChange instead of saving role and clothes.
    /// </summary>
    public static int roleidtoGuide = 0;
    /// <summary>
    /// Set by BuySucess while roleidtoGuide is nonzero, in place of writing SaveDataManager.
    /// </summary>
    public static bool IsChange = false;
    /// <summary>
    /// Index 0 is the role id passed to RoleShow and compared with CurrentRoleID; index 1 is the
    /// clothes id behind the second look button. OnLoadLevel replaces the whole array per role,
    /// e.g. clo 2 gives {2, 8, 9}.
    /// </summary>
    private int[] clotherid = new int[] {
        1,
        5,
        6
    };
    /// <summary>
    /// Sprite names for the look buttons, indexed by button position, so Colthers must not hold
    /// more entries than these arrays.
    /// </summary>
    private string[] GraceClo = new string[] {
        "UI_GraceClother",
        "UI_GraceClother2"
    };
    private string[] JoeClo = new string[] {
        "UI_JoeClother",
        "UI_JoeClother2"
    };
    private string[] MaonvClo = new string[] {
        "UI_MaonvClother",
        "UI_MaonvClother2"
    };
    private string[] HurenClo = new string[] {
        "UI_HurenClother",
        "UI_HurenClother2"
    };
    /// <summary>
    /// Index 0 is written into CloPrice when the second look is selected, and Buy parses it back
    /// from that label.
    /// </summary>
    private int[] RoleCloPrice = new int[] {
        50,
        100
    };
    /// <summary>
    /// Role being dressed: 2, 3 and 4 pick their own sets, and any other value falls back to the
    /// first role's set and sound. OnHide resets it to 0.
    /// </summary>
    public static int clo = 1;
    /// <summary>
    /// Dispatches on the clicked object's name. Every click, including Return, ends with
    /// initUseBtnStatus so the worn markers match the saved state.
    /// </summary>
    public override void OnClickEventEntry(UnityEngine.GameObject clickedObj) {
        base.OnClickEventEntry(clickedObj);
        if (clickedObj.name == "UI_Clothers1Btn") {
            this.StartCoroutine("ActionPlay", 1);
        } else if (clickedObj.name == "UI_Clothers2Btn") {
            this.StartCoroutine("ActionPlay", 2);
        } else if (clickedObj.name == "UI_BuyBtn") {
            // Roles 2 to 4 need a level above 0 (the role is owned) before the purchase is tried;
            // otherwise a tip is shown and nothing is paid.
            if (clo == 2) {
                if (SaveDataManager.JoeLevel > 0) {
                    // The && short-circuits, so Pay runs only when the selected clothes are not
                    // yet owned. The price comes from int.Parse on the label text, which throws if
                    // the label does not hold a number.
                    if (!SaveDataManager.GethasClothers(this.Curselclo) && GameFlow.Pay(2, int.Parse(this.CloPrice.text))) {
                        this.BuySucess();
                        // BuySucess must run first: in normal mode it copies Curselclo into
                        // CurUseClothers, so this call records the clothes just bought.
                        SaveDataManager.SetHasClothers(SaveDataManager.CurUseClothers);
                        this.StartCoroutine(this.Changeclotherseffect());
                        GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.GetSuitCount, 1);
                    }
                } else {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else if (clo == 3) {
                if (SaveDataManager.AiJiLevel > 0) {
                    if (!SaveDataManager.GethasClothers(this.Curselclo) && GameFlow.Pay(2, int.Parse(this.CloPrice.text))) {
                        this.BuySucess();
                        SaveDataManager.SetHasClothers(SaveDataManager.CurUseClothers);
                        this.StartCoroutine(this.Changeclotherseffect());
                        GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.GetSuitCount, 1);
                    }
                } else {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else if (clo == 4) {
                if (
                    SaveDataManager.YeShouLevel > 0
                ) {
                    if (!SaveDataManager.GethasClothers(this.Curselclo) && GameFlow.Pay(2, int.Parse(this.CloPrice.text))) {
                        this.BuySucess();
                        SaveDataManager.SetHasClothers(SaveDataManager.CurUseClothers);
                        this.StartCoroutine(this.Changeclotherseffect());
                        GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.GetSuitCount, 1);
                    }
                } else
                {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else if (!SaveDataManager.GethasClothers(this.Curselclo) && GameFlow.Pay(2, int.Parse(this.CloPrice.text))) {
                this.BuySucess();
                SaveDataManager.SetHasClothers(SaveDataManager.CurUseClothers);
                this.StartCoroutine(this.Changeclotherseffect());
                GlobalEvent.NotifyAchieveChanged(GameCommon.AchieveData.eAchieveConditionType.GetSuitCount, 1);
            }
            // Refreshes Buy/Use for the current selection whether or not the purchase happened.
            this.BtnControl(this.Curselclo);
        } else if (clickedObj.name == "UI_UseBtn") {
            // Wearing needs no payment, only the role check. BuySucess then saves the role and
            // Curselclo, so selecting button 1 and pressing Use goes back to the base look
            // (clothes id 0).
            if (clo == 2) {
                if (SaveDataManager.JoeLevel > 0) {
                    this.BuySucess();
                } else {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else if (clo == 3) {
                if (SaveDataManager.AiJiLevel > 0) {
                    this.BuySucess();
                } else {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else if (clo == 4) {
                if (SaveDataManager.YeShouLevel > 0) {
                    this.BuySucess();
                } else {
                    UI_TipFrame.ShowTip("时装", "你还没有此人物哦~快去购买吧~", 1, null);
                }
            } else {
                this.BuySucess();
            }
            this.BtnControl(this.Curselclo);
        } else if (clickedObj.name == "ReturnButton") {
            AudioController.Instance.Play(GameCommon.SoundID.ReturnKey, false, AudioType.Button);
            UIManager.Instance.CloseUI("UI_ShowClothers", false);
            UIManager.Instance.ShowUI("UI_SelRole", null, UIManager.UIRootType.Normal);
        }
        this.initUseBtnStatus();
    }
    /// <summary>
    /// The coroutine is started by name, which allows it to be stopped by name.
    /// </summary>
    protected override void OnShow() {
        base.OnShow();
        AudioController.Instance.Play(GameCommon.SoundID.PullCurtain, false, AudioType.Sound);
        this.StartCoroutine("OnLoadLevel");
    }
    /// <summary>
    /// Only runs when an object tagged "Player" exists. It spawns the "huanzhuang" effect
    /// (destroyed after 3 s), plays "ui_3" for 1.5 s, returns to "stand", and then shows the
    /// success popup with the second button's sprite. Without a player, no popup appears.
    /// </summary>
    private System.Collections.IEnumerator Changeclotherseffect() {
        UnityEngine.GameObject currole = UnityEngine.GameObject.FindGameObjectWithTag("Player");
        if (currole != null) {
            UnityEngine.Animation ani;
            ani = currole.GetComponent<UnityEngine.Animation>();
            EffectAssetManager.CreateEffect("huanzhuang", currole.transform, delegate(UnityEngine.GameObject o) {
                UnityEngine.Object.Destroy(o, 3f);
            });
            ani.CrossFade("ui_3");
            yield return new UnityEngine.WaitForSeconds(1.5f);
            ani.CrossFade("stand");
            UI_BuySuccess.ShowStrImg(this.Colthers[1].normalSprite, "时装购买成功,已使用！", null);
        }
    }
    /// <summary>
    /// Passes clo as the extra play argument. Any clo outside 1 to 4 plays the first role's sound.
    /// </summary>
    private void Playroleaudio() {
        if (clo == 1) {
            AudioController.Instance.Play(GameCommon.SoundID.GraceChangeClother, clo, false, AudioType.Sound);
        } else if (clo == 2) {
            AudioController.Instance.Play(GameCommon.SoundID.JoeChangeClother, clo, false, AudioType.Sound);
        } else if (clo == 3) {
            AudioController.Instance.Play(GameCommon.SoundID.MaonvChangeClother, clo, false, AudioType.Sound);
        } else if (clo == 4) {
            AudioController.Instance.Play(GameCommon.SoundID.HurenChangeClother, clo, false, AudioType.Sound);
        } else {
            AudioController.Instance.Play(GameCommon.SoundID.GraceChangeClother, clo, false, AudioType.Sound);
        }
    }
    /// <summary>
    /// The loading UI covers the async scene load. Button states and role data are set only after
    /// the scene is in, and BtnControl(0) matches the base look selected at start.
    /// </summary>
    private System.Collections.IEnumerator OnLoadLevel() {
        UIManager.Instance.ShowUI("UI_Loading", null, UIManager.UIRootType.Normal);
        yield return UnityEngine.Application.LoadLevelAsync("UI_huanzhuang");
        UIManager.Instance.CloseUI("UI_Loading", false);
        UIManager.Instance.ShowUI(typeof(UI_Set).Name, null, UIManager.UIRootType.Normal);
        this.BtnControl(0);
        // Each role branch sets the ids, the prices, the currency sprite and both button sprites
        // together; initUseBtnStatus and ActionPlay read these arrays afterwards.
        if (roleidtoGuide == 0) {
            if (clo == 2) {
                this.clotherid = new int[] {
                    2,
                    8,
                    9
                };
                this.RoleCloPrice = new int[] {
                    100,
                    200
                };
                this.Paytype.spriteName = "UI_Menu_Diamond";
                for (
                    int i = 0;
                    i < this.Colthers.Length;
                    i++
                )
                {
                    this.Colthers[i].normalSprite = this.JoeClo[i];
                    this.Colthers[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
            } else if (clo == 3) {
                // This role's look is priced in coins (60000) while the others use the diamond
                // sprite. The sprite only changes the icon; Buy passes the same first argument to
                // Pay for every role.
                this.RoleCloPrice = new int[] {
                    60000,
                    200
                };
                this.clotherid = new int[] {
                    3,
                    11,
                    12
                };
                this.Paytype.spriteName = "UI_Menu_coin";
                for (
                    int i = 0;
                    i < this.Colthers.Length;
                    i++
                )
                {
                    this.Colthers[i].normalSprite = this.MaonvClo[i];
                    this.Colthers[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
            } else if (clo == 4) {
                this.RoleCloPrice = new int[] {
                    200,
                    200
                };
                this.clotherid = new int[] {
                    4,
                    14,
                    15
                };
                this.Paytype.spriteName = "UI_Menu_Diamond";
                for (
                    int i = 0;
                    i < this.Colthers.Length;
                    i++
                )
                {
                    this.Colthers[i].normalSprite = this.HurenClo[i];
                    this.Colthers[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
            } else {
                this.clotherid = new int[] {
                    1,
                    5,
                    6
                };
                this.RoleCloPrice = new int[] {
                    100,
                    100
                };
                for (
                    int i = 0;
                    i < this.Colthers.Length;
                    i++
                )
                {
                    this.Colthers[i].normalSprite = this.GraceClo[i];
                    this.Paytype.spriteName = "UI_Menu_Diamond";
                    this.Colthers[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
                }
            }
        } else {
            // In guide mode the first role's set is loaded whatever clo holds.
            this.clotherid = new int[] {
                1,
                5,
                6
            };
            this.RoleCloPrice = new int[] {
                100,
                100
            };
            for (
                int i = 0;
                i < this.Colthers.Length;
                i++
            )
            {
                this.Colthers[i].normalSprite = this.GraceClo[i];
                this.Paytype.spriteName = "UI_Menu_Diamond";
                this.Colthers[i].transform.GetChild(0).GetComponent<UISprite>().MakePixelPerfect();
            }
        }
        // IntisRole runs after the arrays are set, because it previews clotherid[0].
        this.StartCoroutine("IntisRole");
        this.initUseBtnStatus();
    }
    /// <summary>
    /// Example with clotherid {2, 8, 9}: CurrentRoleID 2 and CurUseClothers 8 shows ClothersOn2;
    /// role 2 wearing anything else shows ClothersOn1; any other current role hides both.
    /// </summary>
    private void initUseBtnStatus() {
        if (this.clotherid[0] == SaveDataManager.CurrentRoleID && this.clotherid[1] == SaveDataManager.CurUseClothers) {
            this.ClothersOn1.gameObject.SetActive(false);
            this.ClothersOn2.gameObject.SetActive(true);
        } else if (this.clotherid[0] == SaveDataManager.CurrentRoleID) {
            this.ClothersOn1.gameObject.SetActive(true);
            this.ClothersOn2.gameObject.SetActive(false);
        } else {
            this.ClothersOn1.gameObject.SetActive(false);
            this.ClothersOn2.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Waits 0.1 s before looking up the curtain object. ActionPlay uses the cached animation, so
    /// look-button clicks depend on this having run.
    /// </summary>
    private System.Collections.IEnumerator IntisRole() {
        yield return new UnityEngine.WaitForSeconds(0.1f);
        this.animation = UnityEngine.GameObject.Find("huanzhuang_buliananimation").GetComponent<UnityEngine.Animation>();
        UI_Menu_PreShow.Instance.RoleShow(this.clotherid[0], 1, GlobalEnumDefine.LayerIdForPreVew);
        this.StopCoroutine("IntisRole");
    }
    /// <summary>
    /// Clearing clo here means the next show falls back to the first role unless clo is set again
    /// before OnShow.
    /// </summary>
    protected override void OnHide() {
        base.OnHide();
        clo = 0;
        UnityEngine.Application.LoadLevel("UI_xuanren");
    }
    /// <summary>
    /// Sets Buy/Use for the look with id clothesId; 0 is the base look. Guide mode always shows Use
    /// only.
    /// </summary>
    private void BtnControl(int clothesId) {
        if (UI_ShowClothers.roleidtoGuide == 0) {
            if (clo == SaveDataManager.CurrentRoleID) {
                // Because && binds tighter than ||, this checks that CurUseClothers lies in
                // CurrentRoleID's range: role 1 1–7, role 2 8–10, role 3 11–13, role 4 14–16. In
                // other words, the current role is wearing one of its own outfits.
                if (SaveDataManager.CurUseClothers != 0 && SaveDataManager.CurUseClothers <= 7 && SaveDataManager.CurrentRoleID == 1 || SaveDataManager.CurUseClothers > 7 && SaveDataManager.CurUseClothers <= 10 && SaveDataManager.CurrentRoleID == 2 || SaveDataManager.CurUseClothers > 10 && SaveDataManager.CurUseClothers <= 13 && SaveDataManager.CurrentRoleID == 3 || SaveDataManager.CurUseClothers > 13 && SaveDataManager.CurUseClothers <= 16 && SaveDataManager.CurrentRoleID == 4) {
                    // clothesId 0 stands for the base look, which is never bought.
                    if (clothesId != 0) {
                        // Example: clo 2, CurrentRoleID 2, CurUseClothers 8. clothesId 8 owned
                        // hides both buttons; clothesId 0 shows Use to switch back to the base
                        // look.
                        if (!SaveDataManager.GethasClothers(clothesId)) {
                            this.BuyBtn.active = true;
                            this.UseBtn.active = false;
                        } else if (SaveDataManager.CurUseClothers == clothesId) {
                            this.BuyBtn.active = false;
                            this.UseBtn.active = false;
                        } else {
                            this.BuyBtn.active = false;
                            this.UseBtn.active = true;
                        }
                    } else {
                        this.BuyBtn.active = false;
                        this.UseBtn.active = true;
                    }
                } else if (clothesId != 0) {
                    if (!SaveDataManager.GethasClothers(clothesId)) {
                        this.BuyBtn.active = true;
                        this.UseBtn.active = false;
                    } else {
                        this.BuyBtn.active = false;
                        this.UseBtn.active = true;
                    }
                } else {
                    this.BuyBtn.active = false;
                    this.UseBtn.active = false;
                }
            } else if (SaveDataManager.CurUseClothers != 0 && SaveDataManager.CurUseClothers <= 7 && SaveDataManager.CurrentRoleID == 1 || SaveDataManager.CurUseClothers > 7 && SaveDataManager.CurUseClothers <= 10 && SaveDataManager.CurrentRoleID == 2 || SaveDataManager.CurUseClothers > 10 && SaveDataManager.CurUseClothers <= 13 && SaveDataManager.CurrentRoleID == 3 || SaveDataManager.CurUseClothers > 13 && SaveDataManager.CurUseClothers <= 16 && SaveDataManager.CurrentRoleID == 4) {
                if (clothesId != 0) {
                    if (!SaveDataManager.GethasClothers(clothesId)) {
                        this.BuyBtn.active = true;
                        this.UseBtn.active = false;
                    } else if (SaveDataManager.CurUseClothers == clothesId) {
                        this.BuyBtn.active = false;
                        this.UseBtn.active = false;
                    } else {
                        this.BuyBtn.active = false;
                        this.UseBtn.active = true;
                    }
                } else {
                    this.BuyBtn.active = false;
                    this.UseBtn.active = true;
                }
            } else if (clothesId != 0) {
                if (!SaveDataManager.GethasClothers(clothesId)) {
                    this.BuyBtn.active = true;
                    this.UseBtn.active = false;
                } else {
                    this.BuyBtn.active = false;
                    this.UseBtn.active = true;
                }
            } else {
                this.BuyBtn.active = false;
                this.UseBtn.active = true;
            }
        } else {
            this.BuyBtn.active = false;
            this.UseBtn.active = true;
        }
    }
    /// <summary>
    /// Shared by Buy and Use: in normal mode it makes clo the current role and Curselclo its worn
    /// clothes.
    /// </summary>
    private void BuySucess() {
        if (UI_ShowClothers.roleidtoGuide == 0) {
            SaveDataManager.CurrentRoleID = clo;
            SaveDataManager.CurUseClothers = this.Curselclo;
        } else {
            UI_ShowClothers.IsChange = true;
        }
    }
    /// <summary>
    /// Ignores the click while the curtain is still closing. Otherwise it closes the curtain, polls
    /// each frame until that clip ends, and then reopens it with the new preview.
    /// </summary>
    private System.Collections.IEnumerator ActionPlay(int btn) {
        if (this.animation.IsPlaying("bulian_bihe")) {
            yield return null;
        } else {
            AudioController.Instance.Play(GameCommon.SoundID.PullCurtain, false, AudioType.Sound);
            this.animation.CrossFade("bulian_bihe");
            while (true) {
                if (this.animation.IsPlaying("bulian_bihe")) {
                    yield return null;
                } else {
                    AudioController.Instance.Play(GameCommon.SoundID.PullCurtain, false, AudioType.Sound);
                    if (btn == 1) {
                        this.animation.CrossFade("bulian_kai");
                        this.BtnControl(0);
                        UI_Menu_PreShow.Instance.RoleShow(this.clotherid[0], 1, GlobalEnumDefine.LayerIdForPreVew);
                        this.Playroleaudio();
                        // Selecting the base look clears the selection to 0, which Use then saves
                        // as the worn clothes.
                        this.Curselclo = 0;
                    } else if (btn == 2) {
                        this.animation.CrossFade("bulian_kai");
                        this.BtnControl(this.clotherid[1]);
                        // Puts the second look's price into the label that Buy later parses.
                        this.CloPrice.text = this.RoleCloPrice[0].ToString();
                        UI_Menu_PreShow.Instance.RoleShow(this.clotherid[1], 1, GlobalEnumDefine.LayerIdForPreVew);
                        this.Curselclo = this.clotherid[1];
                        this.Playroleaudio();
                    }
                    break;
                }
            }
        }
    }
}
