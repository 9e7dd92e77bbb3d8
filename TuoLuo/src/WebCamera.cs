using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WebCamera : MonoBehaviour
{
    private RawImage cameraImage;
    private RectTransform rectTransform;
    private WebCamTexture webCamTex;
    private int lastRotationAngle;
    private bool isReady;
    private bool isStarting;

    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(StartCamera());
    }

   private IEnumerator StartCamera()
   {
        isReady = false;
        isStarting = true;
        cameraImage=GetComponent<RawImage>();
        rectTransform=GetComponent<RectTransform>();
        // Wait for the camera permission prompt before touching any device.
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);

        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            var devices=WebCamTexture.devices;
            if(devices!=null && devices.Length>0)
            {
                webCamTex=new WebCamTexture(devices[0].name,Screen.width,Screen.height,30);
                webCamTex.Play();
                cameraImage.texture=webCamTex;
            }
            // The scene switch still happens when no device exists; the short delay lets a started
            // camera begin before leaving.
            yield return new WaitForSeconds(0.2f);
            isReady = true;
        }
        isStarting = false;
   }

    // Update is called once per frame
    void Update()
    {
        if (isReady)
        {
            // Clear the flag so the scene load is requested once.
            isReady = false;
                SceneManager.LoadScene("ARCamera");
        }
        else if (!isStarting)
        {
            // A new attempt starts only once the last one has ended without permission.
            StartCoroutine(StartCamera());
        }
    }

    void OnDestroy()
    {
        // The scene switch destroys this while the camera plays; release the device.
        if (webCamTex != null)
        {
            webCamTex.Stop();
        }
    }
}
