/*
 * Saves a PNG of this camera's view at scale times the screen size. A request from the K key or
 * from TakeHiResShot is handled in LateUpdate, which renders into an off-screen texture, reads it
 * back, encodes it and writes it under the data path.
 */
using UnityEngine;

public class HiResScreenShots : MonoBehaviour
{
    private bool takeHiResShot;

    public int scale = 1;
    private static string path = string.Empty;

    private Camera cam;

    void Awake()
    {
        cam = GetComponent<Camera>();
    }

    void Start()
    {
       // path is static, so ScreenShotName uses whatever the most recent Start stored.
       path =  Application.dataPath;
        Debug.Log("start");
    }

    public static string ScreenShotName(int width, int height)
    {
        return string.Format("{0}/screen_{1}x{2}_{3}.png",
                             path, width, height,
                             System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
    }

    public void TakeHiResShot()
    {
        takeHiResShot = true;
    }

    void LateUpdate()
    {
        takeHiResShot |= Input.GetKeyDown("k");
        if (takeHiResShot)
        {
            // With a 1920x1080 screen and scale 2, the texture and the file are 3840x2160.
            RenderTexture rt = new RenderTexture(Screen.width * scale, Screen.height * scale, 24);
            cam.targetTexture = rt;
            Texture2D screenShot = new Texture2D(Screen.width * scale, Screen.height * scale, TextureFormat.RGB24, false);
            cam.Render();
            // ReadPixels reads from the active render texture, so that texture must be made active
            // before reading and cleared after.
            RenderTexture.active = rt;
            screenShot.ReadPixels(new Rect(0, 0, Screen.width * scale, Screen.height * scale), 0, 0);
            cam.targetTexture = null;
            RenderTexture.active = null;
            Destroy(rt);
            byte[] bytes = screenShot.EncodeToPNG();
            Destroy(screenShot);
            string filename = ScreenShotName(Screen.width * scale, Screen.height * scale);
            System.IO.File.WriteAllBytes(filename, bytes);
            Debug.Log(string.Format("Took screenshot to: {0}", filename));
            takeHiResShot = false;
        }
    }
}
