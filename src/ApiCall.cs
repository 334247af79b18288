using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Client of the game's server. Each answer is read in a coroutine; a failed request is logged and
/// leaves the values as they were.
/// </summary>
public class ApiCall : SingletonComponent<ApiCall>
{
    // The server's base address, ending in "/".
    public string BaseUrl;

    [Serializable]
    public class AdStatusData
    {
        public int AdStatus;
    }

    [Serializable]
    public class AdApiData
    {
        public bool US;
        public int Type;
        public string ApiAdmobId;
        public bool DifferentAdmobId;
    }

    [Serializable]
    public class NewGameData
    {
        public string Name;
    }

    public void GetAdStatus()
    {
        StartCoroutine(Get("adstatus", (text) => {
            SingletonComponent<Controller>.Instance.AdStatus = JsonUtility.FromJson<AdStatusData>(text).AdStatus;
        }));
    }

    public void GetAdApi()
    {
        StartCoroutine(Get("adapi", (text) => {
            AdApiData data = JsonUtility.FromJson<AdApiData>(text);
            AdsController.US = data.US;
            AdsController.Type = data.Type;
            AdsController.ApiAdmobId = data.ApiAdmobId;
            AdsController.DifferentAdmobId = data.DifferentAdmobId;
            AdsController.AdmobApiReady = true;
        }));
    }

    /// <summary>
    /// Shows the maker's newest game on the menu when the server names one.
    /// </summary>
    public void GetNewGame()
    {
        StartCoroutine(Get("newgame", (text) => {
            NewGameData data = JsonUtility.FromJson<NewGameData>(text);
            if (!string.IsNullOrEmpty(data.Name))
            {
                SingletonComponent<Objects>.Instance.NewGame.GetComponent<TMPro.TextMeshProUGUI>().text = "New game: " + data.Name;
                SingletonComponent<Objects>.Instance.NewGame.SetActive(true);
            }
        }));
    }

    IEnumerator Get(string path, Action<string> answer)
    {
        UnityWebRequest request = UnityWebRequest.Get(BaseUrl + path);
        yield return request.SendWebRequest();
        if (request.result != UnityWebRequest.Result.Success)
        {
            Debug.Log("ApiCall " + path + " failed: " + request.error);
        }
        else
        {
            answer(request.downloadHandler.text);
        }
    }
}
