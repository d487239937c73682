using Code.Game.Lib;
using UnityEngine;
using Game.Model.Vo;
using Game.GameCore;
namespace Game.Model {
    public class VersionModel : BaseMainClass<VersionModel> {
        public VersionDataVo data;
        /// <summary>
        /// Requests the version settings. On a successful reply it parses the JSON into a fresh data
        /// object; on any reply it then raises the event, so listeners find data already filled in
        /// (or kept as it was when the request failed).
        /// </summary>
        public void getVersionData() {
            string serverUrl = GameConfig.version_url;
            Debug.Log("version url===" + serverUrl);
            HttpClient.getInstance().get(serverUrl, (bool issucc, string result) => {
            Debug.Log(result);
            if (issucc) {
            LitJson.JsonData jsdat = LitJson.JsonMapper.ToObject(result);
            data = new VersionDataVo();
            data.initData(jsdat);
            }
            // Listeners should read data after this event fires, not straight after calling
            // getVersionData.
            GameEventManager.DispatchEvent("UPDATE_VERSION_CONFIG_FINISH", null);
            });
        }
        private string url = "http://127.0.0.1/KLineServer/server_version/?version=";
    }
}
