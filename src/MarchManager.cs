/*
 * Holds the state of a score event and sends form POST requests. RequestMarchInfo parses a fixed
 * JSON reply and passes it to OnResponseMarchInfo, which sets the unlock, rule, award and
 * in-progress fields. HttpRequest stores one callback and sends the form. HttpResponse
 * decompresses and parses the reply, then calls that stored callback with the parsed node or with
 * null.
 */
using System.Collections.Generic;
using System;
using BestHTTP;
using SimpleJSON;
using UnityEngine;

public class MarchManager
{
    private static MarchManager m_instance;
    private static readonly object lockHelper = new object();
    private Action<JSONNode> m_action;
    public bool m_isMarchunlock;
    public bool m_isMarchPrecess;
    public string m_marchRule = string.Empty;
    public string m_marchAward = string.Empty;
    public List<RankData> m_ranksData;
    public List<GameDefine.ObjectInfo> m_awardsData;

    public static MarchManager Instance
    {
        get
        {
            // Double-checked locking: the outer test skips the lock once the instance exists, and
            // the inner test stops two threads that both passed the outer test from creating two
            // instances.
            if (m_instance == null)
            {
                lock (lockHelper)
                {
                    if (m_instance == null)
                    {
                        m_instance = new MarchManager();
                    }
                }
            }
            return m_instance;
        }
    }

    /// <summary>
    /// 请求得分排行榜信息
    /// </summary>
    public void RequestMarchInfo()
    {
        // With this reply the status is "0" but marchlock is "close", so OnResponseMarchInfo sets
        // m_isMarchunlock to false and leaves the rule, award and process fields as they were.
        string jsonData = "{\"status\":\"0\",\"marchlock\":\"close\",\"marchstate\":\"process\",\"marchaward\":\"Event reward\",\"ruledesc\":\"Rule description\"}";
        JSONNode node = JSON.Parse(jsonData);
        OnResponseMarchInfo(node);
    }

    /// <summary>
    /// 返回得分排行榜信息
    /// </summary>
    /// <param name="node"></param>
    private void OnResponseMarchInfo(JSONNode node)
    {
        // Fields change only on a non-null reply whose status reads as 0; a null node passed in
        // after a failed request changes nothing.
        if (node != null && node["status"] != null && node["status"].AsInt == 0)
        {
            string marchlock = node["marchlock"].Value;
            // Any marchlock value other than exactly "open" counts as locked.
            m_isMarchunlock = marchlock == "open";
            if (m_isMarchunlock)
            {
                m_marchRule = node["ruledesc"].Value;
                m_marchAward = node["marchaward"].Value;
                // Only the marchstate value "process" marks the event as in progress.
                m_isMarchPrecess = node["marchstate"].Value == "process";
            }
        }
    }

    public void RequestCommitScore()
    {
    }

    private void OnResponseCommitScore(JSONNode node)
    {
        // Same status gate as the other reply handlers, so a null node from a failed request is
        // ignored.
        if (node != null && node["status"] != null && node["status"].AsInt == 0)
        {
        }
    }

    public void RequestCommitCellNum()
    {
    }

    private void OnResponseCommitCellNum(JSONNode node)
    {
        if (node != null && node["status"] != null && node["status"].AsInt == 0)
        {
            Debug.Log("commit success");
        }
    }

    /// <summary>
    /// Http网络请求
    /// </summary>
    /// <param name="methorUrl"></param>
    /// <param name="outtime">请求超时时间，单位：秒</param>
    /// <param name="action"></param>
    /// <param name="parameters"></param>
    public void HttpRequest(string methorUrl, int outtime, Action<JSONNode> action, params KeyValuePair<string, object>[] parameters)
    {
        // The callback is held in a single field, so each call replaces the one before, and
        // HttpResponse invokes whichever was stored last.
        m_action = action;

        HTTPRequest request = new HTTPRequest(new Uri(methorUrl));
        request.MethodType = HTTPMethods.Post;
        request.Callback = HttpResponse;
        request.Timeout = TimeSpan.FromSeconds(outtime);

        //添加通用参数
        foreach (KeyValuePair<string, object> item in parameters)
        {
            // Parameters whose value is null are left out of the form instead of being sent as
            // empty fields.
            if (item.Value != null)
            {
                request.AddField(item.Key, item.Value.ToString());
            }
        }

        // These common fields are added after the caller's parameters, so they are part of every
        // request sent this way.
        request.AddField("appid", "1");
        request.AddField("os", FunctionSwitch.PLATFORM);
        request.AddField("gameversion", FunctionSwitch.VERSION);
        request.AddField("chan_merchant", FunctionSwitch.CHANNEL);

        //表单提交请求
        request.Send();
    }

    /// <summary>
    /// Http网络请求回调
    /// </summary>
    /// <param name="request"></param>
    /// <param name="response"></param>
    private void HttpResponse(HTTPRequest originalRequest, HTTPResponse response)
    {
        JSONNode jsonNode = null;
        try
        {
            // The response body must be zlib-compressed; no reply, or a decompress or parse
            // exception, shows the network popup and the callback gets null.
            string strdata = Ionic.Zlib.ZlibStream.UncompressString(response.Data);
            jsonNode = JSONNode.Parse(strdata);
        }
        catch
        {
            PopUiManager.GetInstance().ShowPresentPopUI(PopUiManager.EN_PopType.e_CustomDialog, "Please check the network");
        }
        // The stored callback runs in every case, on success with the parsed node and on failure
        // with null, so callbacks must accept null.
        m_action.Invoke(jsonNode);
    }
}
