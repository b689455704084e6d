/*
 * Fetches a gift switch value from a server when the component is enabled. OnEnable starts a
 * coroutine that posts a form with a name field to giftSwitchUrl. On success, the response text is
 * stored in giftSwitch on the AndrToJava component of the same GameObject. The other methods are
 * helpers for a timestamp, an MD5 hex digest and the device identifier.
 */
using System;
using System.Text;
using System.Collections;
using UnityEngine;
using System.Security.Cryptography;

public class HttpData : MonoBehaviour
{
    public string giftSwitchUrl = "http://203.0.113.5/user/giftSwitch";
    public void OnEnable()
    {
        SendPostRequest(giftSwitchUrl);
    }
    public void SendPostRequest(string url)
    {
        StartCoroutine(HttpPost(url));
    }

    public IEnumerator HttpPost(string url)
    {

        WWWForm form = new WWWForm();
        form.AddField("name", "酷炫飞车");
      
        WWW www = new WWW(url, form);
        yield return www;
        // On failure giftSwitch keeps its previous value ("close" by default); the error is logged
        // in both cases and is null on success.
        if (www.error == null)
        {
            Debug.Log(www.text);
            this.gameObject.GetComponent<AndrToJava>().giftSwitch = www.text;
            

        }
        Debug.Log(www.error);
    }

    public string GetTimeStamp()
    {
        // Gives whole seconds since the Unix epoch in UTC; Convert.ToInt64 rounds away the
        // fractional seconds.
        return Convert.ToInt64((DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0)).TotalSeconds).ToString();
    }

    public string GetMD5(string myString)
    {
        MD5CryptoServiceProvider fmd5 = new MD5CryptoServiceProvider();
        byte[] byteNew = Encoding.UTF8.GetBytes(myString);
        byte[] byteMD5 = fmd5.ComputeHash(byteNew, 0, byteNew.Length);
        fmd5.Clear();
        string sMD5 = string.Empty;
        for (int i = 0; i < byteMD5.Length; i++)
        {
            // Each byte becomes two lowercase hex digits, for example 10 becomes "0a"; 16 bytes
            // give 32 characters, so the PadLeft below leaves the string unchanged.
            sMD5 = sMD5 + Convert.ToString(byteMD5[i], 16).PadLeft(2, '0');
        }
        sMD5 = sMD5.PadLeft(32, '0');
        return sMD5;
    }

    public string GetDeviceID()
    {
        return SystemInfo.deviceUniqueIdentifier;
    }

}
