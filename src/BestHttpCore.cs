/*
 * Wraps BestHTTP request and WebSocket creation with shared logging and error reporting.
 * HttpRequestCore and GetHTTPRequest build HTTPRequest objects and return them without sending, so
 * the caller must start each one. HttpRequestCore routes completion through OnRequestFinished,
 * which turns the final request state into a success or an error callback. WebSocketCore opens its
 * socket before returning it.
 */
using UnityEngine;
using System;
using BestHTTP;
using Tool;
using System.Collections.Generic;
using BestHTTP.WebSocket;

public class BestHttpCore
{

    //! get or post
    public static HTTPRequest HttpRequestCore(string url, bool post, Action<HTTPResponse> Callback = null, Action<string> ErrorCallback = null, Dictionary<string, object> fileds = null,int retry = 3)
    {
        // IConvertible values such as numbers go through Convert.ToString; any other value is cast
        // to string and must already be one.
        LogHelper.Log("HttpRequestCore:" + url);
        HTTPRequest request = new HTTPRequest(new System.Uri(url), post ? HTTPMethods.Post : HTTPMethods.Get, (q, p) =>
        {
            OnRequestFinished(q, p, Callback, ErrorCallback);
        });
        if (fileds != null && fileds.Count > 0)
        {
            foreach ( var fs in fileds)
            {
                request.AddField(fs.Key, fs.Value is IConvertible ? Convert.ToString(fs.Value) : (string)fs.Value);
            }
        }
        return request;
    }



    #region websocket

    public static WebSocket WebSocketCore(string url, Action OnOpen, Action<string> OnMessage, Action<string>
    OnError, Action<UInt16, string> OnClosed)
    {
        // Handlers call their delegates without null checks, so all four callbacks must be
        // supplied; Open runs before returning, so events can follow immediately.
        WebSocket mWebSocket = new WebSocket(new System.Uri(url));
        mWebSocket.OnOpen += (ws) =>
        {
            OnOpen();
        };
        mWebSocket.OnMessage += (ws, msg) =>
        {
           OnMessage(msg);
        };
        mWebSocket.OnError += (ws, err) =>
        {
            string msg = err;
            // When the failed connection produced an HTTP response, its status code and message
            // replace the library's error text.
            if(ws.InternalRequest.Response!=null)
                msg = string.Format("Status Code from Server: {0} and Message: {1}",
                     ws.InternalRequest.Response.StatusCode,
                     ws.InternalRequest.Response.Message);
            OnError(msg);
        };
        mWebSocket.OnClosed += (ws, code, msg) =>
        {
           OnClosed(code, msg);
        };
        mWebSocket.Open();
        return mWebSocket;
    }
    #endregion

    /// <summary>
    /// The success callback runs only for a finished request with a success status, and any
    /// exception it throws is reported through errorCallback as text. States without a case here
    /// produce no callback.
    /// </summary>
    public static void OnRequestFinished(HTTPRequest req, HTTPResponse resp, Action<HTTPResponse> successCallback, Action<string> errorCallback = null)
    {
        switch (req.State)
        {
            case HTTPRequestStates.Finished:
                if (resp.IsSuccess)// Success!
                {
                    try
                    {
                        successCallback?.Invoke(resp);
                    }
                    catch (Exception ex)
                    {
                        errorCallback?.Invoke(string.Format("{0}", ex));
                    }

                }
                else
                {
                    // Combines the status code, status message and response body, then appends the
                    // request URI.
                    string ErrorMsg = string.Format("Request finished Successfully, but " +
                                                    "the server sent an error. Status Code: {0}-{1} Message: {2}",
                                                    resp.StatusCode,
                                                    resp.Message,
                                                    resp.DataAsText)+req.Uri;

                    LogHelper.Log(ErrorMsg);
                    errorCallback?.Invoke(ErrorMsg);
                }
                break;
            case HTTPRequestStates.Error:
                // Error and Aborted show the same connection-failure message; exception details
                // and the URI go only to the warning log.
                errorCallback?.Invoke("网络连接失败, 请检查你的网络");
                LogHelper.LogWarning("Request Finished with Error! " +
                              (req.Exception != null ? req.Exception.Message + "\n" + req.Exception.StackTrace : "No Exception")
                              +"url ="+req.Uri);
                break;
            case HTTPRequestStates.Aborted:
                errorCallback?.Invoke("网络连接失败, 请检查你的网络");
                LogHelper.LogWarning("Request Aborted!" + req.Uri);
                break;
            case HTTPRequestStates.ConnectionTimedOut:
                errorCallback?.Invoke("网络连接超时, 请检查你的网络");
                LogHelper.LogWarning("Connection Timed Out!:" + req.Uri);
                break;
            case HTTPRequestStates.TimedOut:
                errorCallback?.Invoke("网络连接超时, 请检查你的网络");
                LogHelper.LogWarning("Processing the request Timed Out! :" + req.Uri);
                break;
        }
    }


    public static HTTPRequest GetHTTPRequest(Uri uri,string methodType, bool isKeepAlive, bool disableCache, Action<HTTPResponse> respCallback)
    {

        HTTPMethods method = HTTPMethods.Get;
        // Matching is exact and case-sensitive, so post, GET or any unknown name falls back to
        // Get.
        switch (methodType)
        {
            case "Get":
                method = HTTPMethods.Get;
                break;
            case "Head":
                method = HTTPMethods.Head;
                break;
            case "Post":
                method = HTTPMethods.Post;
                break;
            case "Delete":
                method = HTTPMethods.Delete;
                break;
            case "Patch":
                method = HTTPMethods.Patch;
                break;
            case "Put":
                method = HTTPMethods.Put;
                break;
        }
        // The callback receives only the response, not the request state, so callers get none of
        // the state handling in OnRequestFinished.
        return new HTTPRequest(uri, method, isKeepAlive, disableCache, (q, p) =>
        {
            respCallback(p);
        });
	}

}
