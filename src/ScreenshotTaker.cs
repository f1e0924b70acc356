using UnityEngine;


/// <summary>
/// While snap is set, saves a screenshot into folder every 2 seconds, named by frame number padded
/// to four digits.
/// </summary>
public class ScreenshotTaker : MonoBehaviour {
    public bool snap;
    private float timecheck=0;

    // Folder for file. String can also be added in the inspector instead.
    public string folder = "ScreenshotFolder";

    // Frame rate value. Adjust this in the inspector
    public int frameRate = 1;
    void Start()
    {
       
        // CreateDirectory does nothing if the folder already exists, so this is safe on every
        // start.
        System.IO.Directory.CreateDirectory(folder);  
    }
    void Update()
    {
        if(snap==true)
        {
            timecheck+=Time.deltaTime;
            if(timecheck>=2f)
            {
                timecheck=0;
                string name = string.Format ("{0}/{1:D04} shot.png", folder, Time.frameCount);
                Application.CaptureScreenshot (name);
            }
        }
    }

}
