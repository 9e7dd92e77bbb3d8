/*
 * Shows the first camera device's live feed in this RawImage once the user grants webcam
 * permission. Each frame, it checks the feed's reported rotation and counter-rotates and resizes
 * the image when that changes. The device is stopped when the object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WebCameraBackground : MonoBehaviour
{
    private RawImage cameraImage;
    private RectTransform rectTransform;

    private WebCamTexture webCamTex;

    private int lastRotationAngle;


     /// <summary>
     /// As a coroutine, Start waits for the permission prompt. If access is refused or no device
     /// exists, webCamTex stays null and Update does nothing.
     /// </summary>
     IEnumerator  Start()
    {
        cameraImage=GetComponent<RawImage>();
        rectTransform=GetComponent<RectTransform>();

        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

        if(Application.HasUserAuthorization(UserAuthorization.WebCam)){
            var devices=WebCamTexture.devices;
            if(devices!=null && devices.Length>0)
            {
                // 4096 is only a requested size. The device runs at the nearest resolution it
                // supports.
                webCamTex=new WebCamTexture(devices[0].name,4096,4096,30);
                webCamTex.Play();
                cameraImage.texture=webCamTex;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // lastRotationAngle starts at 0, so a feed that reports 0 is never adjusted until its
        // angle changes.
        if(webCamTex!=null && lastRotationAngle!=webCamTex.videoRotationAngle)
        {
            OnOrientationChanged();
            lastRotationAngle=webCamTex.videoRotationAngle;
         }
    }

    private void OnOrientationChanged()
    {

        transform.localRotation=Quaternion.Euler(0,0,-webCamTex.videoRotationAngle);
        // At 90 or 270 degrees the feed is sideways, so the rect swaps width and height. On a
        // 1080x1920 screen it becomes 1920x1080.
        if(webCamTex.videoRotationAngle%180!=0)
        {
            rectTransform.sizeDelta=new Vector2(Screen.height,Screen.width);
        }else{
            rectTransform.sizeDelta=new Vector2(Screen.width,Screen.height);

        }
    }

    private void OnGUI()
    {
    }

    void OnDestroy()
    {
        if(webCamTex!=null)
        {
            webCamTex.Stop();
        }
    }

}
