/*
 * Turns horizontal movement of the first pointer into a per-frame delta that GetDelta returns.
 * This happens only after a press has hit an object tagged Soldier on the Gui or MenuBackground
 * layers.
 */
using UnityEngine;

public class PointerSlider : MonoBehaviour {

    static int SAMPLE_COUNT = 2;
        
    bool startedMove = false;
    float moveAmount = 0;
	
    private Vector2 sliderStart = new Vector2(0, 0);
    private Vector2 lastPos = new Vector2(0, 0);
    Camera myCamera;
	
    int activeSlide = 0;
    
    bool wasDown = false;

    float[] mouseX = new float[SAMPLE_COUNT];

    float lastX = 0;
    int mouseXPointer = 0;

    float delta = 0;

    bool disableDrag = true;

    void Start() {
        
        for (int i = 0; i < SAMPLE_COUNT; i++) {
            mouseX[i] = 0;
        }

        myCamera = CameraSelector.GetOrtho();
    }

    void Update() {

        Vector2 newPos = Vector2.zero;
        if (Pointer.Count() > 0) {
            newPos = Pointer.Position(0);

            // lastX is -1 when the previous frame had no pointer, so the first frame of a touch
            // gives no jump. delta is the previous x minus the current x: 300 then 280 gives 20.
            // While dragging is disabled, delta keeps its last value until no pointer remains.
            if (!disableDrag && lastX >= 0) {
                delta = lastX - newPos.x;
            }

            lastX = newPos.x;
        } else {
            lastX = -1;
            delta = 0;
        }

        if (!Pointer.IsPointerDown()) {
            disableDrag = true;
        }
        
        if (Pointer.IsPointerDown() && newPos != lastPos) {
            Vector3 hitPoints = new Vector3();

            int layerSelect = 1 << LayerMask.NameToLayer("Gui")
                          | 1 << LayerMask.NameToLayer("MenuBackground");

            Ray ray = myCamera.ScreenPointToRay(new Vector3(newPos.x, newPos.y));
            RaycastHit raycastHit;

            if (Physics.Raycast(ray, out raycastHit, 1000f, layerSelect) && raycastHit.transform.tag.Equals("Soldier")) {
                disableDrag = false;
            }

        }
    }

    public float GetDelta() {
        return delta;
    }
}
