/*
 * Runs a world map that pages sideways. On start it places the World2 to World4 children one
 * screen width apart. Each frame it reads the pointer and either drags the slide group under the
 * finger or flicks to the next or previous world. Input is ignored unless the top bar is in
 * map-screen state with no real-money menu open, none of the named popups or tutorial hand exists,
 * and the parent is not showing its tutor hand. Every slide change notifies mapScreenLogic first
 * and then moves the group's local x to that slide's offset.
 */
using UnityEngine;

public class MapSlider : MonoBehaviour
{
    private const int WORLD_COUNT = 4;
    private const int SLIDE_COUNT = 5;
    private const float slideSize = 10.0f;
    public Transform slideGroup;

    private GameObject topBar;
    private TopBarLogic topBarLogic; 

    private bool startedMove = false;
    private float moveAmount = 0;

    Camera myCamera;

    int activeSlide = 0;

    private Vector2 sliderStart = new Vector2(0.0f, 0.0f);
    private Vector2 lastPos = new Vector2(0.0f, 0.0f);
    bool wasDown = false;
    float screenWidth;


    public MapScreenLogic mapScreenLogic;

    private float moveDis;

    void Start( ) 
    {
        topBar = transform.parent.GetComponent<MapScreenLogic>().topBar;
            
		myCamera = CameraSelector.GetOrtho();
        topBarLogic = topBar.GetComponent<TopBarLogic>();

        // The camera's visible width in world units, measured from the left screen edge to the
        // right. It is the spacing between slides.
        screenWidth = Mathf.Abs(myCamera.ScreenToWorldPoint(new Vector3(0, 0, 0)).x - myCamera.ScreenToWorldPoint(new Vector3(Screen.width, 0, 0)).x);

        Vector3 moveVec = new Vector3(screenWidth, 0.0f, 0.0f);
        slideGroup.FindChild("World2").localPosition = moveVec;
        moveVec.x = screenWidth * 2;
        slideGroup.FindChild("World3").localPosition = moveVec;
        moveVec.x = screenWidth * 3;
        slideGroup.FindChild("World4").localPosition = moveVec;
     }
    
    void Update()
    {
        
        if (topBarLogic.GetState() != TopBarLogic.TopBarState.MapScreen || topBarLogic.IsRealMoneyMenuActive())
            return;

        if(GameObject.Find("TTA_Ad")!=null||GameObject.Find("EventDlgPrefab(Clone)")!=null||GameObject.Find("Sevendaybuy(Clone)")!=null||GameObject.Find("TutorialHand(Clone)")!=null)
        {
            return;
        }

        if (transform.parent.GetComponent<MapScreenLogic>().isShowTutorHand)
            return;
        
        if (!Pointer.IsPointerDown())
            disableDrag = true;
        else
            disableDrag = false;

        Vector2 fingerPos = Vector2.zero;
        if (Pointer.Count() > 0)
        {
            fingerPos = Pointer.Position(0);
            // Because lastX starts at -1, the first touch records no delta. After that, delta
            // holds the last frame's horizontal movement while the pointer is down.
            if (!disableDrag && lastX>=0) 
                delta = lastX - fingerPos.x;

            lastX = fingerPos.x;
        }
        // This flick check fires only once the pointer is up and the press did not start on the
        // side panel. It needs more than 1% of the screen width of movement, so 10 pixels or more
        // on a 1000-pixel screen. A positive delta means the finger moved left, which goes to the
        // next slide.
        if (delta > Screen.width * 0.01f && disableDrag && !disableDelta)
        {
            ChangeSlideToRight();
            delta = 0;
            wasDown = false;
            return;
        }
        else if (delta < -Screen.width * 0.01f && disableDrag && !disableDelta)
        {
            ChangeSlideToLeft();
            delta = 0;
            wasDown = false;
            return;
        }

        if (Pointer.IsPointerDown() && (fingerPos != lastPos))
        {
            int layerMask = 1 << LayerMask.NameToLayer("Gui") | 1 << LayerMask.NameToLayer("MenuBackground");

            RaycastHit hit;
            Ray ray = myCamera.ScreenPointToRay(new Vector3(fingerPos.x, fingerPos.y));
            Physics.Raycast(ray, out hit, 1000, layerMask);


            // Converts pixels to world units, halved so the group moves half as far as the finger.
            float PlaneK = screenWidth / Screen.width * 0.5f;

            if (wasDown)
            {
                float diff = (fingerPos.x - lastPos.x) * PlaneK;
                moveAmount +=  diff;
                // The group stays still until the drag adds up past 2 world units, which filters
                // out small jitter.
                if (Mathf.Abs(moveAmount) > 2.0f)
                    startedMove = true;

                if (startedMove)
                {
                    slideGroup.transform.localPosition += new Vector3(diff, 0, 0);
                }   
            }

            Transform sideBg = transform.parent.transform.FindChild("Side/SideBG");
            if(!transform.parent.transform.FindChild("Side/SideBG").gameObject.active)
                sideBg = transform.parent.transform.FindChild("SideZombie/SideBG");
            Vector3 min = sideBg.position - sideBg.collider.bounds.size / 2.0f;
            Vector3 max = sideBg.position + sideBg.collider.bounds.size / 2.0f;

            // A hit inside the SideBG bounds, stretched 1000 units to the right, counts as a press
            // on the side panel. It sets disableDelta and does not set wasDown.
            if (!(hit.point.x > min.x && hit.point.x < max.x + 1000 &&
                hit.point.y > min.y && hit.point.y < max.y))
            {
                wasDown = true;
                disableDelta = false;
            }
            else
            {
                disableDelta = true;
            }
            
            lastPos = fingerPos;
        }
        else if (!Pointer.IsPointerDown())
        {
            if (wasDown)
            {
                mapScreenLogic.ClickBackround();

                // sliderStart is the group position saved on the last frame the pointer was up.
                // With a screen 800 pixels wide, the group must travel more than 10 units to
                // change slide; otherwise it snaps back.
                float diffDist = sliderStart.x - slideGroup.transform.localPosition.x;
                float triggerDist = Screen.width / 80.0f;


                if (diffDist > triggerDist)
                {
                    ChangeSlideToRight();
                }
                else if (diffDist < -triggerDist)
                {
                    ChangeSlideToLeft();
                }
                else
                {
                    ChangeSlide(activeSlide, false);
                }
            }

            // This is refreshed on every frame the pointer is up, so the next drag is measured
            // from where the group rests.
            sliderStart = slideGroup.transform.localPosition;
            startedMove = false;
            moveAmount = 0;
            wasDown = false;
        }

    }

    public void ChangeSlideToLeft()
    {
        if (activeSlide >= 1)
        {
            ChangeSlide(activeSlide - 1, false);
        }
        else
        {
            ChangeSlide(activeSlide, false);
        }
    }

    public void ChangeSlideToRight( )
    {
        // WORLD_COUNT allows slides 0 to 3. At either end the same slide is passed again, so the
        // group tweens back into place.
        if( activeSlide < WORLD_COUNT - 1 )
        {
            ChangeSlide( activeSlide + 1, false );
        }
        else
        {
            ChangeSlide( activeSlide, false );
        }
    }

    void ChangeSlide( int toSlide, bool fast )
    {
        mapScreenLogic.SlideChanged(toSlide, activeSlide);
        activeSlide = toSlide;

        // Each slide moves x by one screen width. For screenWidth 20 and slide 2, x is (269.091 -
        // 20) / 2 - 40 = 84.5455, plus moveDis.
        float x = (269.091f-screenWidth)/2 - activeSlide * screenWidth + moveDis;

        float time = 0.5f;
        if( fast )
        {
            time = 0.0f;
        }
        iTween.MoveTo( slideGroup.gameObject, iTween.Hash( "x", x,"easeType","easeOutCubic", "time", time,"isLocal",true ));
    }

    /// <summary>
    /// Uses the same offset as ChangeSlide but sets it at once with a fixed y and z, without a
    /// tween.
    /// </summary>
    public void ChangeSlideForce(int slide)
    {
        mapScreenLogic.SlideChanged(slide, activeSlide);
        activeSlide = slide;
        float x = (269.091f - screenWidth) / 2 - activeSlide * screenWidth + moveDis;

        float y = 0;
        slideGroup.localPosition = new Vector3(x, y, 229.72f);
    }

    /// <summary>
    /// Jumps straight back to the current slide's position with zero tween time.
    /// </summary>
    public void ShowCurrentSlide()
    {
        ChangeSlide( activeSlide, true );
    }

    bool disableDrag = true;
    float lastX = -1.0f;
    float delta = 0;

    bool disableDelta = true;
}
