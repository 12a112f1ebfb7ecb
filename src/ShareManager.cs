/*
 * Saves the sprite region shown by a UI Image as a PNG in the app's data folder, then passes that
 * file to the Android activity for sharing. SetShareDesign records the image and starts the
 * ShareDesign coroutine, which copies the pixels, writes the file and calls ShareTo at its end.
 * ShareTo can also be called on its own to share the last file written.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ShareManager : MonoBehaviour
{
    private Texture2D textureShare;
    public Image uiImgShare;
    private Sprite sprite;
    public bool grab;

    public void SetShareDesign(Image img)
    {
        if (img != null)
        {
            uiImgShare = img;

            // The coroutine is started by name, so its method must stay named "ShareDesign".
            StartCoroutine("ShareDesign");
        }
        else
        {
            Debug.LogError("SetShareDesign get null for Image UI");
        }
    }

    IEnumerator ShareDesign()
    {
        
        // The previous texture is destroyed first, so repeated shares do not keep old textures in
        // memory.
        DestroyImmediate(textureShare);

        yield return new WaitForEndOfFrame();

        // An image named "Pic" is copied as is. Any other image is given a quarter turn, which
        // swaps width and height.
        if (uiImgShare.name == "Pic")
        {
            textureShare = new Texture2D((int)uiImgShare.sprite.rect.width, (int)uiImgShare.sprite.rect.height, TextureFormat.RGB24, false);
            textureShare.SetPixels(uiImgShare.sprite.texture.GetPixels((int)uiImgShare.sprite.rect.x,
                                                                                    (int)uiImgShare.sprite.rect.y,
                                                                                    (int)uiImgShare.sprite.rect.width,
                                                                                    (int)uiImgShare.sprite.rect.height));
        }
        else
        {
            textureShare = new Texture2D((int)uiImgShare.sprite.rect.height, (int)uiImgShare.sprite.rect.width, TextureFormat.RGB24, false);

            Color[] arrCol = uiImgShare.sprite.texture.GetPixels((int)uiImgShare.sprite.rect.x,
                                                                                    (int)uiImgShare.sprite.rect.y,
                                                                                    (int)uiImgShare.sprite.rect.width,
                                                                                    (int)uiImgShare.sprite.rect.height);


            int width = (int)uiImgShare.sprite.rect.width;
            int height = (int)uiImgShare.sprite.rect.height;
            Color[] pix = new Color[width * height];


            for (int j = 0; j < height; j++)
            {
                for (int i = 0; i < width; i++)
                {
                    // Source pixel (i, j) lands at x = height - 1 - j, y = i in the new texture.
                    // With a 3 by 2 source, (0, 0) goes to (1, 0) and (2, 1) goes to (0, 2).
                    pix[i * height + (height - j - 1)] = arrCol[j * width + i];
                }
            }

            textureShare.SetPixels(pix);
        }
        textureShare.Apply(false);
        

        yield return new WaitForEndOfFrame();
        yield return null;
        
        byte[] bytes = textureShare.EncodeToPNG();
        // The same file name is written every time, so each share overwrites the previous image.
        System.IO.File.WriteAllBytes(GeneralGlobalVariables.GetDataPath() + "/ShareScreenShoot.png", bytes);

        if(textureShare == null)
        {
            Debug.LogError("Textura screen shoot shared je prazna - null");
        }

        yield return null;

        // share screenshoot
        ShareTo();
    }

    public void ShareTo()
    {
        using (AndroidJavaClass unityPlayerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject currentActivity = unityPlayerClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                // Calls a ShareToAll method on the current Unity activity through JNI, passing the
                // file path and rateUrlGooglePlay. This works only in an Android player whose
                // activity defines that method.
                currentActivity.Call("ShareToAll", GeneralGlobalVariables.GetDataPath() + "/ShareScreenShoot.png", TemplateStory.Aplikacija.Instance.rateUrlGooglePlay);
            }
        }
    }
}
