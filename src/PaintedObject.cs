/*
 * Gives the object a blank 1024x1024 ARGB texture on its second material at Start, and Reset
 * clears it back to transparent. The pixels only reach the GPU after Apply. The renderer needs at
 * least two materials, or indexing materials[1] fails.
 */
using UnityEngine;

public class PaintedObject : MonoBehaviour
{
    public Texture2D paintex;
    
    // Start is called before the first frame update
    void Start()
    {
        Material material = GetComponent<MeshRenderer>().materials[1];
        paintex = new Texture2D(1024, 1024,TextureFormat.ARGB32, false);
        
        material.mainTexture = paintex;
        
        for (int i =0; i < paintex.width; i++)
        {
            for (int j = 0; j < paintex.height; j++)
            {
                paintex.SetPixel(i,j, Color.clear);
            }
        }
        paintex.Apply();
    }


    // Update is called once per frame
    void Update()
    {
        
    }

    public void Reset()
    {
        for (int i = 0; i < paintex.width; i++)
        {
            for (int j = 0; j < paintex.height; j++)
            {
                paintex.SetPixel(i, j, Color.clear);
            }
        }
        paintex.Apply();
    }
}
