/*
 * Sends ad create, show and remove requests to the game platform as JSON and routes the platform's
 * replies back to callers. CreateAdvert and ShowAdvert store the caller's callback in one of two
 * dictionaries before calling DoAction. The platform later raises gamePlatEvent with the name
 * "action", and OnEventBack picks the dictionary by the reply code and looks the callback up by
 * placement id. Create callbacks are dropped once their reply arrives, show callbacks stay until
 * replaced, and CacheAdvert queries the platform directly each time it is read.
 */
using SDK.Scripts.App;
using SDK.Scripts.Module;
using SDK.Scripts.Plat;
using SimpleJson;
using System.Collections.Generic;

namespace FrameWork.Scripts.Module
{
    /// <summary>
    /// Passes ad requests to the platform and routes the replies. Callbacks are keyed by the
    /// placement id as the number sent, in text.
    /// </summary>
    public class  GFW_Advert : BaseModule
    {
        /// <summary>
        /// Gets true only when the reply's ret is 1, plus the placement id, the ad type and
        /// callbackExtra strings from the reply, and the whole parsed reply.
        /// </summary>
        public delegate void CreateAdvertFunc(bool ret, string adId,string adType, string extra, JsonObject obj);
        /// <summary>
        /// Gets the reply's ret unmapped, so the caller interprets the codes listed above
        /// ShowAdvert.
        /// </summary>
        public delegate void ShowAdvertFunc(int ret, string adId, JsonObject obj);

        //保存拉取广告创建成功的回调函数及用到用到ID
        private Dictionary<string, CreateAdvertFunc> _adVertList = new Dictionary<string, CreateAdvertFunc>();
        //保存广告弹出结果回调
        private Dictionary<string, ShowAdvertFunc> _adVertResultList = new Dictionary<string, ShowAdvertFunc>();

        public GFW_Advert()
        {
            // Subscribed in the constructor, so replies reach this instance from the moment it is
            // created.
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        private void OnEventBack(string methonName, int code, string data)
        {
            if(methonName == "action")
            {
                // The data is parsed for every action event, including codes that neither case
                // handles.
                JsonObject jsData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);
                switch ((platActionID)code)
                {
                    case platActionID.event_CreateAdvert:
                        if (jsData!=null && jsData.ContainsKey("placementId")) 
                        {
                            string adId = jsData["placementId"].ToString();
                            // The key is the reply's placementId as text: a caller id such as
                            // "012" is sent as the number 12, and its callback is kept under "12".
                            CreateAdvertFunc backFunc = _adVertList.ContainsKey(adId) ? _adVertList[adId] : null;
                            if(backFunc!=null)
                            {
                                backFunc(int.Parse(jsData["ret"].ToString()) == 1, adId,jsData["adType"].ToString(),jsData["callbackExtra"].ToString(),jsData);
                            }else
                            {
                                Utils.Log("拉取广告成功,但是不存在回调");
                            }
                            // Removed even when no callback was found, so each create request gets
                            // at most one reply callback; a second request for the same id before
                            // the reply replaces the first callback.
                            _adVertList.Remove(adId);
                        }
                        else
                        {
                            Utils.Log("拉取广告失败,广告ID(场景)不存在");
                        }
                        break;
                    case platActionID.event_ShowAdvert:
                        if (jsData!=null && jsData.ContainsKey("placementId"))
                        {
                            string adId = jsData["placementId"].ToString();
                            // Not removed after use, so the same callback runs for every later
                            // show reply with this id until ShowAdvert stores another.
                            ShowAdvertFunc backFunc = _adVertResultList.ContainsKey(adId) ? _adVertResultList[adId] : null;
                            if(backFunc!=null)
                            {
                                backFunc(int.Parse(jsData["ret"].ToString()), adId,jsData);
                            }else
                            {
                                Utils.Log("展示广告结果回调不存在");
                            }
                        }
                        else
                        {
                            Utils.Log("展示广告结果:广告ID(场景)不存在");
                        }
                        break;
                }
            }
        }
        //创建广告
        //adunitId:广告自定义ID(场景)
        //adType:广告的类型(banner  video  插屏 等)之间用逗号隔开,由负责人确定
        public void CreateAdvert(string adunitId, CreateAdvertFunc cb, string adType, string appExtra = "", string extraInfo = "")
        {
            JsonObject jsob = new JsonObject();
            jsob.Add("appAdTypes", adType);
            // int.Parse throws FormatException for a non-numeric id before anything is stored or
            // sent.
            jsob.Add("placementId", int.Parse(adunitId));
            jsob.Add("appExtra", appExtra);
            jsob.Add("extraInfo", extraInfo);

            if (cb != null)
            {
                _adVertList[int.Parse(adunitId).ToString()] = cb;
            }

            string js = SimpleJson.SimpleJson.SerializeObject(jsob);
            Utils.Log("请求创建广告:" + js);
            GameSDK.GamePlat.DoAction(platActionID.action_CreateAdvert, js);
        }

        //展示广告
        //adunitId:广告自定义ID(场景)
        //adInfo: = { "extraInfo": "附带的广告信息", "bannerPos":广告展示位置(AD_POSITION_TOP, AD_POSITION_CENTER,AD_POSITION_BOTTOM) ,"touchable":广告弹出后能否交互[0 不能 1 能], "playedType": 广告播放方式[0: 先视频广告在插屏广告 1 ：纯视频，2纯插屏，3纯banner] };
        //cb： 弹出广告位置回调 1:展示成功 2:展示失败 3：广告关闭 奖励视频会有：广告1中途关闭
        public void ShowAdvert(string adunitId, JsonObject adInfo, ShowAdvertFunc cb)
        {
            if(adInfo == null)
            {
                adInfo = new JsonObject();
            }
            // This sets the key on the caller's object, so the same adInfo can be passed again.
            adInfo["placementId"] = int.Parse(adunitId);

            if (cb != null)
            {
                _adVertResultList[int.Parse(adunitId).ToString()] = cb;
            }
            string js = SimpleJson.SimpleJson.SerializeObject(adInfo);
            Utils.Log("请求展示广告:" + js);
            GameSDK.GamePlat.DoAction(platActionID.action_ShowAdvert, js);
        }

        public void RemoveAdvert(string adunitId,JsonObject adInfo)
        {
            if (adInfo == null)
            {
                adInfo = new JsonObject();
            }
            // Unlike create and show, the id is sent here as the string given, not parsed to a
            // number.
            adInfo["placementId"] = adunitId;
            string js = SimpleJson.SimpleJson.SerializeObject(adInfo);
            Utils.Log("移除广告:" + js);
            GameSDK.GamePlat.DoAction(platActionID.action_RemoveAdvert, js);
        }

        public JsonObject CacheAdvert
        {
            get
            {
                // Reads the platform's synchronous return value from DoAction and parses it anew
                // on every access.
                string js = GameSDK.GamePlat.DoAction(platActionID.action_GetAdvertType, string.Empty);
                JsonObject jsData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(js);
                return jsData;
            }
        }   
    }
}
