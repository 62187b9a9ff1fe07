/*
 * Shows the icon for the number in buff on its GUITexture every frame: 0 clears it, and 1 to 4
 * pick speedBuff, punchBuff, shotBuff and invBuff.
 */
using UnityEngine;

public class BuffIcons : MonoBehaviour
{
    public Texture2D speedBuff;
    public Texture2D punchBuff;
    public Texture2D shotBuff;
    public Texture2D invBuff;

    public int buff;

    // Update is called once per frame
    void Update()
    {
        // Values outside 0 to 4 match no case and leave the current texture in place.
        switch(buff)
        {
            case 0:
                GetComponent<GUITexture>().texture = null;
                break;
            case 1:
                GetComponent<GUITexture>().texture = speedBuff;
                break;
            case 2:
                GetComponent<GUITexture>().texture = punchBuff;
                break;
            case 3:
                GetComponent<GUITexture>().texture = shotBuff;
                break;
            case 4:
                GetComponent<GUITexture>().texture = invBuff;
                break;
        }
    }
}
