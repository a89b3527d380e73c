/*
 * Attached by UI_Menu_PreShow to the preview role model, it reads input every frame while the
 * primary button is held. A horizontal touch drag spins this model, and any object tagged
 * "Zhuantai", around the downward axis. A press in the central screen region plays a random "ui_2"
 * or "ui_3" reaction on the object tagged "Player" and a touch sound.
 */
using UnityEngine;


public class UI_Menu_Preview : MonoBehaviour
{
    private GameObject zhuantai;

    private GameObject MenuPart;
    private Animation _animation;
    //滚动时的角度
    private float rotateAngle = 1;
    private string[] Roleaction = new string[] { "ui_2", "ui_3" };
    public static UI_Menu_Preview Instance = null;

    void Start()
    {
        MenuPart = GameObject.FindGameObjectWithTag("UI_Menu_Part");
    }

    void Update()
    {   
        //触控
        if (Input.GetMouseButton(0))
        {
            // DeltaX is zero when there are no touches, so mouse presses, and touches that did not
            // move horizontally, fall through to the tap branch.
            float DeltaX = Input.touchCount > 0 ? Input.GetTouch(0).deltaPosition.x : 0f;
            if (DeltaX > 0 || DeltaX < 0)
            {
                if (Input.touchCount > 0)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        //转动多少移动的1.1倍
                        rotateAngle = DeltaX * 1.1f;
                        setRolePosition();
                    }
                    
                }
            }
            else
            {
                // The tap region is 40%-60% of the width and 30%-80% of the height, measured from
                // the bottom-left. Example: on 1080x1920 that is x 432-648 and y 576-1536.
                if (Input.mousePosition.x > 0.4 * Screen.width && Input.mousePosition.x < 0.6 * Screen.width &&
                    Input.mousePosition.y > 0.3 * Screen.height && Input.mousePosition.y < 0.8 * Screen.height)
                {
                    // MenuPart is looked up once in Start. Reactions fire only while it exists or
                    // UI_SelRole is shown. The IsPlaying checks stop a reaction from restarting
                    // every frame while the press is held.
                    if (MenuPart != null || UIManager.Instance.IsShowing("UI_SelRole"))
                    {
                        int randomint = UnityEngine.Random.Range(0, 2);
                        if (GameObject.FindGameObjectWithTag("Player") != null)
                        {
                            _animation = GameObject.FindGameObjectWithTag("Player").GetComponent<Animation>();
                            if (_animation.IsPlaying(Roleaction[0]) != true && _animation.IsPlaying(Roleaction[1]) != true)
                            {
                                // Layer 1 lets the reaction play over base-layer clips such as
                                // "stand"; WrapMode.Once lets it end on its own.
                                _animation[Roleaction[randomint]].layer = 1;
                                _animation.CrossFade(Roleaction[randomint]);
                                _animation[Roleaction[randomint]].wrapMode = WrapMode.Once;
                            }
                        }
                    }    
                    // The touch sound plays only while the menu part is active and no UI audio is
                    // already playing; channel 2 is stopped first.
                    if (MenuPart != null && MenuPart.active==true  &&!AudioController.Instance.UIAudioIsPlay())
                    {
                        AudioController.Instance.Stop(2);
                        AudioController.Instance.Play(GameCommon.SoundID.UI_TouchRole, SaveDataManager.CurrentRoleID,false,AudioType.Sound);
                    }

                }
            }
        }
    }

    void setRolePosition()
    {
        zhuantai = GameObject.FindGameObjectWithTag("Zhuantai");
        // Rotating around its own position spins the model in place instead of orbiting it.
        transform.RotateAround(transform.position, Vector3.down, rotateAngle);
        if (zhuantai != null)
        {
            zhuantai.transform.RotateAround(zhuantai.transform.position, Vector3.down, rotateAngle);
        }
    }
 
}
