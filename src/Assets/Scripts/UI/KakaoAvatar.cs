/*
 * Downloads an image from a URL in a coroutine and puts it on a UITexture, skipping repeats of the
 * current URL.
 */
using System.Collections;
using UnityEngine;

// 由 URL 加载的 KAKAO 头像
public class KakaoAvatar : MonoBehaviour
{
    public UITexture m_img;

    private string m_url = string.Empty;

    public void LoadURL(string url)
    {
        if (m_url == url)
            return;

        m_url = url;
        StartCoroutine(Load(url));
    }

    IEnumerator Load(string url)
    {
        WWW www = new WWW(url);
        yield return www;

        // A download that finishes after a newer URL was requested is dropped, so it cannot
        // replace the newer image.
        if (www.error == null && m_url == url)
        {
            m_img.mainTexture = www.texture;
        }
        www.Dispose();
    }
}
