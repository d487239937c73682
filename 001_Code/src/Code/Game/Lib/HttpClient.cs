/*
 * Wraps BestHTTP for GET and form POST requests behind the shared singleton from BaseMainClass.
 * The public post and get overloads forward to private senders that build an HTTPRequest, add each
 * non-null Hashtable entry as a form field and send the request. The completion handler goes
 * through decodeResult, which turns the response into a success flag and body text for the
 * caller's callback.
 */
using System;
using System.Collections;
using BDFramework.ResourceMgr;
using BestHTTP;
using LitJson;
using UnityEngine;

namespace Code.Game.Lib
{
    public class HttpClient:BaseMainClass<HttpClient>
    {
        /// <summary>
        /// post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <param name="cb"></param>
        public void post(string url, Hashtable param, Action cb)
        {
            // This overload discards the flag and body, so cb runs after a failure as well as
            // after a success.
            _requestPost(url,param,(bool issucc,string result)=>{
               cb();
            });
        }
        /// <summary>
        /// post请求带返回
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <param name="cb"></param>
        public void post(string url, Hashtable param, Action<bool, string> cb)
        {
            _requestPost(url, param, cb);
        }
        /// <summary>
        /// get请求
        /// </summary>
        public void get(string url, Action<bool, string> cb){
             _requestGet(url,cb);
        }


        /// <summary>
        ///  post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="param"></param>
        /// <param name="cb"></param>
        private void _requestPost(string url, Hashtable param, Action<bool, string> cb)
        {
            var request = new HTTPRequest(new Uri(url), HTTPMethods.Post, (HTTPRequest outRequest, HTTPResponse outResponse) =>
            {
                decodeResult(outRequest,outResponse,cb,url);
            });
            // Each value is sent as its ToString text; entries with null values are skipped, so
            // those keys are not sent at all.
            foreach(string k in param.Keys)
            {
                if(param[k] != null){
                    request.AddField(k, param[k].ToString());
                }
            }
            request.Send();
        }
        private void OnRequestFinished(HTTPRequest outRequest,HTTPResponse outResponse){
            Debug.LogError(outResponse.DataAsText);
        }
        /// <summary>
        /// get请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="cb"></param>
        private void _requestGet(string url, Action<bool, string> cb)
        {
            HTTPRequest request = new HTTPRequest(new Uri(url), HTTPMethods.Get, (HTTPRequest outRequest, HTTPResponse outResponse) =>
            {
                decodeResult(outRequest,outResponse,cb,url);
            });
            request.Send();
        }

        private void decodeResult(HTTPRequest outRequest,HTTPResponse outResponse, Action<bool, string>cb,string url){
            // A null response means no response was received; the callback then gets false and a
            // null body.
            if (outResponse == null) {
                Debug.LogError("request url="+url+" error: no response");
                cb(false,null);
                return;
            }
            // Only status 200 counts as success; any other status, including other 2xx codes such
            // as 201, reports false together with the body text.
            if (outResponse.StatusCode == 200) {
                        cb(true,outResponse.DataAsText);
                    } else {
                        Debug.LogError("request url="+url+" error:"+outResponse.DataAsText);
                        cb(false,outResponse.DataAsText);
                    }
        }
       
    }
}
