/*
 * Starts a platform payment for one item and reports its outcome. Pay writes the item fields into
 * a JSON object, stores the callback and hands the JSON to the platform. The platform answers
 * through gamePlatEvent with the name "pay", and OnEventBack builds an ItemInfo from the reply
 * when the code is 1. Only one callback is pending at a time: it is called once and cleared, and a
 * second Pay before the reply replaces the first.
 */
using SDK.Scripts.Module;
using SDK.Scripts.App;
using SDK.Scripts.Utils;
using SDK.Scripts.Plat;
using SimpleJson;

namespace FrameWork.Scripts.Module
{
    public struct ItemInfo
    {
        public ItemInfo(int itemId=-1)
        {
            id = itemId;
            count = 0;
            price = 0;
            desc = string.Empty;
            name = string.Empty;
            extra = string.Empty;
        }

        public int id { get; set; }

        public int count { get; set; }

        public float price { get; set; }

        public string desc { get; set; }

        public string name { get; set; }

        public string extra { get; set; }
    }

    public class GFW_Pay : BaseModule
    {
        //支付回调
        public delegate void PayFunc(bool ret, ItemInfo item);

        //支付回调结果
        private enum CallBackCode
        {
            BACK_FAILED = 0,    //支付失败
            BACK_SUCCESS = 1,   //支付成功
            BACK_CANCLE = 2,    //支付取消
        }

        PayFunc _payBack;

        public GFW_Pay()
        {
            GameSDK.GamePlat.gamePlatEvent += OnEventBack;
        }

        public void OnEventBack(string methonName,int code,string data)
        {
            if(methonName == "pay")
            {
                bool bSuccess = code == (int)CallBackCode.BACK_SUCCESS;

                // Failed or cancelled replies leave this as id -1 with zero counts and empty
                // strings, since the reply data is parsed only on success.
                ItemInfo itemInfo = new ItemInfo(-1);
                if(bSuccess)
                {
                    JsonObject jsData = (JsonObject)SimpleJson.SimpleJson.DeserializeObject(data);
                    if(jsData!=null)
                    {
                        if (jsData.ContainsKey("goodsid"))
                            itemInfo.id = int.Parse(jsData["goodsid"].ToString());
                        if (jsData.ContainsKey("goodscount"))
                            itemInfo.count = int.Parse(jsData["goodscount"].ToString());

                        if (jsData.ContainsKey("price"))
                            itemInfo.price = float.Parse(jsData["price"].ToString());

                        if (jsData.ContainsKey("goodsdesc"))
                            itemInfo.desc = jsData["goodsdesc"].ToString();

                        if (jsData.ContainsKey("goodsname"))
                            itemInfo.name = jsData["goodsname"].ToString();

                        if (jsData.ContainsKey("extra"))
                            itemInfo.extra = jsData["extra"].ToString();
                    }
                }

                if(_payBack!=null)
                {
                    _payBack(bSuccess, itemInfo);
                    // Cleared after the call, so a later pay event without a new Pay call reaches
                    // no one.
                    _payBack = null;
                }
            }
        }

        //支付接口
        public void Pay(int id,int count,string desc,string name,int price,JsonObject payInfo=null,PayFunc cb=null)
        {
            if (payInfo == null)
                payInfo = new JsonObject();

            // Add is used, so a payInfo that already holds any of these five keys makes the call
            // fail before the platform is contacted.
            payInfo.Add("price", price);
            payInfo.Add("goodscount", count);
            payInfo.Add("goodsdesc", desc);
            payInfo.Add("goodsname", name);
            payInfo.Add("goodsid", id);

            _payBack = cb;

            string payData = SimpleJson.SimpleJson.SerializeObject(payInfo);
            Debuger.Log("pay info = " + payData);
            GameSDK.GamePlat.Pay(payData);
        }
    }
}
