using UnityEngine;


/// <summary>
/// Paints or erases on the second material's texture of whatever PaintedObject is under the mouse,
/// with a round brush whose radius comes from the slider.
/// </summary>
public class DrawFunction : MonoBehaviour
{
    Texture2D texture;
    bool IsPainting;  
    [Tooltip("From Mouse Position to ray")]
    public LayerMask RaycastMask;
    int R;
    Color paintingcolor;
    public UnityEngine.UI.Slider slider;
    public TMPro.TMP_Dropdown dd;

    public Camera cam;
    public float scrollSpeed = 1000f;

    // Start is called before the first frame update
    void Start()
    {
        dd.onValueChanged.AddListener(delegate {
            ColorSetting(dd.value);
        });
        paintingcolor = Color.red;
        
    }

    // Update is called once per frame
    void Update()
    {     
        if (Input.GetMouseButton(0)) { // If mouse button is pressed or touch screen
            IsPainting = true;
        }
        else if (Input.GetMouseButtonUp(0)) { // If mouse button is up or touch screen press let go, stop painting
            IsPainting = false;
        }
        Paint();
        SizeScale();
        CameraDistance();
    }

    void Paint()
    {
        Ray ray = cam.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;
        // Painting needs the button held, a hit on a PaintedObject and a layer other than 5; any
        // one failing skips the frame with no paint.
        if (IsPainting && Physics.Raycast(ray, out hit, 1000f, RaycastMask) && hit.collider.GetComponent<PaintedObject>() && hit.collider.gameObject.layer != 5)
        {
            Debug.Log(hit.collider.gameObject.layer);
            // Reads the texture again on every hit, so the brush follows whichever painted model
            // was last under the cursor.
            texture = hit.collider.GetComponent<MeshRenderer>().materials[1].mainTexture as Texture2D; // Can use shared material if you only have 1 model of this, or if you have multiple avatars of in scene
            var pixelUV = hit.textureCoord;
            // The modulo wraps a UV of exactly 1.0 back to 0, e.g. 1.0 * 1024 = 1024 becomes pixel
            // 0 instead of one past the edge.
            int pixelX = (int)(pixelUV.x * texture.width) % texture.width;
            int pixelY = (int)(pixelUV.y * texture.height) % texture.height;

            drawCircle(pixelX, pixelY);
        }
    }

    void drawCircle(int x, int y)
    {
        for (int i = -R; i <= R; i++) // Generate circle with given x and y
        {
            for (int j = -R; j <= R; j++)
            {
                // Strict less-than leaves out the rim, so R = 1 paints only the centre pixel and R
                // = 0 paints nothing.
                if (i * i + j * j < R * R)
                    texture.SetPixel(x + i, y + j, paintingcolor);
            }
        }
        
        // SetPixel changes only the CPU copy; the model shows nothing new until Apply uploads it.
        texture.Apply(); // APPLY THE CHANGES of texture
    }

    void SizeScale()
    {
        R = (int) slider.value;
    }


    public void ColorSetting(int index)
    {
        switch (index)
        {
            case 0:
                paintingcolor = Color.red; break;
            case 1:
                // Erasing paints fully transparent black, the same value the texture starts and
                // resets to.
                paintingcolor = Color.clear; break;
        }
    }

    public void Reset()
    {
        if (texture == null) return;
        for (int i = 0; i < texture.width; i++)
        {
            for (int j = 0; j < texture.height; j++)
            {
                texture.SetPixel(i, j, Color.clear);
            }
        }
        texture.Apply();
    }

    void CameraDistance()
    {
         // Scaled by frame time so one wheel notch zooms about the same amount at any frame rate.
         float zoomStep = Input.GetAxis("Mouse ScrollWheel") * scrollSpeed * Time.deltaTime;

         // Both sizes are changed so the zoom works whether the camera is orthographic or
         // perspective; lerping by 0.03 applies only 3% of the step each frame.
         cam.orthographicSize = Mathf.Lerp(cam.orthographicSize, cam.orthographicSize - zoomStep, 0.03f);
             
         cam.fieldOfView = Mathf.Lerp(cam.fieldOfView, cam.fieldOfView - zoomStep, 0.03f);

    }


    
}
