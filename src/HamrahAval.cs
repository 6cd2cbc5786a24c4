using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using VelmeRel;

public class HamrahAval : MonoBehaviour
{
    /// <summary>
    /// Static and filled in Start, then indexed by the id passed to Purchase, so valid ids are 0 to
    /// 12. A Purchase before Start appends an empty sku, because concatenating a null string adds
    /// nothing.
    /// </summary>
    public static string[] SkuCodes = new string[13];
    //main Panel
    public GameObject CodePanel;
    public GameObject PuCodePanel;
    public GameObject WaitingPanel;
    public InputField ConfirmText;
    public Text ConfirmLable;
    public InputField PuConfirmText;
    public Text PuConfirmLable;
    //return messages
    public string ReturnMessage;
    public string PhoneNumber = "09000000000";
    public string service_name;
    public string token;
    //-----------------------
    public string MainURl = string.Empty;
    public string Confirmurl = string.Empty;
    public string Subscribeurl = string.Empty;
    public string UnSubscribeurl = string.Empty;
    public string Statusurl = string.Empty;
    public string Purchaseurl=string.Empty;
    public string Consumeurl=string.Empty;
	/// <summary>
	/// Assigned with = inside this class, so each new subscribe or purchase replaces any earlier
	/// handler instead of adding to it; the confirmation coroutines invoke whichever was stored
	/// last.
	/// </summary>
	public event Action<bool> OndoneConfrim;
    public event Action<string> PuError;
    // Use this for initialization
    void Start()
    {
        SkuCodes[0] = "AMKMT1000CAMKTAXID";
        SkuCodes[1] = "AMKMT1999CAMKTAXID";
        SkuCodes[2] = "AMKMT1000CAMKTAXID";
        SkuCodes[3] = "AMKMT2000CAMKTAXID";
        SkuCodes[4] = "AMKMT4000CAMKTAXID";
        SkuCodes[5] = "AMKMT5000CAMKTAXID";
        SkuCodes[6] = "AMKMT10000CAMKTAXI";
        SkuCodes[7] = "AMKMT1999CAMKTAXID";
        SkuCodes[8] = "AMKMT4000CAMKTAXID";
        SkuCodes[9] = "AMKMT1999CAMKTAXID";
        SkuCodes[10] = "AMKMT1999CAMKTAXID";
        SkuCodes[11] = "AMKMT4900CAMKTAXID";
        SkuCodes[12] = "AMKMT1000CAMKTAXID";
    }
    public void Subscribe(string phonenumber,Action<bool> done,Action<string> err)
    {
        Subscribeurl = MainURl + "/v3/sub/"+service_name+"/"+token+"/"+phonenumber; //set url
        // Resets the label here because Confirmation overwrites it with a different message when
        // the service answers 500.
        ConfirmLable.text = "!ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺭ ﺪﯿﯾﺎﺗ ﻩﺭﺎﻤﺷ ﺎﻔﻄﻟ";
        PhoneNumber = phonenumber;
        StartCoroutine(IESubscribe(done,err));
    }

    public void ConfirmCode()
    {
        WaitingPanel.SetActive(true);
        CodePanel.SetActive(false);
        // Started by name, so StopCoroutine("Confirmation") can stop it, and renaming the iterator
        // breaks this call only at run time.
        StartCoroutine("Confirmation");
    }

    public void ConfirmPUCode()
    {
        WaitingPanel.SetActive(true);
        PuCodePanel.SetActive(false);
        StartCoroutine("PuConfirmation");
    }

    public void UnSubscribe(string phonenumber, Action done, Action<string> error)
    {

        UnSubscribeurl = MainURl + "/v3/unsub/" + service_name +"/"+token +"/"+ phonenumber;

        // Resolves to the two-argument iterator overload below, not back to this method; changing
        // either signature can change which one is picked.
        StartCoroutine(UnSubscribe(done, error));
    }

    public void GetStatus(string phonenumber, Action<bool> done)
    {
        Statusurl = MainURl + "/v3/status/" + service_name+"/" + token +"/" +phonenumber;
        StartCoroutine(Status(done));
    }

    public void Purchase(string phonenumber,int id,Action<bool> done,Action<string> error)
    {
        PhoneNumber = phonenumber;
        // Both URLs are rebuilt from MainURl on every purchase because the Purchase and PuConsume
        // coroutines append their sku and id to the stored field; this reset keeps the query from
        // growing across purchases.
        Purchaseurl = MainURl+"?action=purchase&phone="+phonenumber;
        Consumeurl = MainURl + "?action=consume&phone=" + phonenumber;
        PuConfirmLable.text = "!ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺭ ﺪﯿﯾﺎﺗ ﻩﺭﺎﻤﺷ ﺎﻔﻄﻟ";
        // id indexes SkuCodes directly, so an id outside 0..12 throws IndexOutOfRangeException
        // before any request starts; the call resolves to the iterator overload.
        StartCoroutine(Purchase(SkuCodes[id],done,error));
    }

    
    public void ResendCode()
    {
        // Used when the confirm service answers retry: hides the waiting panel and reopens the
        // purchase code panel with a different label so the code can be entered again.
        PuConfirmLable.text = ": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ";
        WaitingPanel.SetActive(false);
        PuCodePanel.SetActive(true);
    }

    public void ShowConfirmpanel()
    {
        CodePanel.SetActive(true);
        ConfirmText.text = string.Empty;
        Debug.Log("showing confirm Panel");
    }

    public void ShowPuConfirmpanel()
    {
        PuCodePanel.SetActive(true);
        PuConfirmText.text = string.Empty;
        Debug.Log("showing confirm Panel");
    }

    public void ClosConfirmPanel()
    {
        CodePanel.SetActive(false);
    }
    public void ClosPuConfirmPanel()
    {
        PuCodePanel.SetActive(false);
    }

    IEnumerator IESubscribe(Action<bool> done,Action<string> error)
    {
        //send Api request
        using (WWW www = new WWW(Subscribeurl))
        {
            yield return www;
            // WWW reports success as an empty error string, and only then is the body read.
            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                // A non-empty body stays in ReturnMessage for Confirmation, the confirm panel
                // opens and done waits in OndoneConfrim; an empty body fails both callbacks at
                // once.
                if (!string.IsNullOrEmpty(ReturnMessage))
                {
                    ShowConfirmpanel();
                    OndoneConfrim = done;
                }
                else
                {
                    done(false);
                    error(string.Empty);
                }
            }
            else
            {
				Debug.Log("Error : ");
				Debug.Log(www.error);
                done.Invoke(false);
                error.Invoke(www.error);
            }
        }
    }


    IEnumerator Purchase(string item,Action<bool> done,Action<string> error)
    {
        // Appends the sku to the base set by the public Purchase, giving
        // MainURl?action=purchase&phone=N&sku=X.
        Purchaseurl = Purchaseurl + "&sku=" + item;
        Debug.Log(Purchaseurl);
        using (WWW www = new WWW(Purchaseurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                if (!string.IsNullOrEmpty(ReturnMessage))
                {
                    ShowPuConfirmpanel();
                    OndoneConfrim = done;
                    // PuError is stored only here, so PuConsume and PuConfirmation depend on a
                    // purchase request having returned a body first.
                    PuError = error;
                }
                else
                {
                    done.Invoke(false);
                    error.Invoke("404 Page Not Found");
                }
            }
            else
            {
                Debug.Log("Error : ");
                Debug.Log(www.error);
                done.Invoke(false);
                error.Invoke(www.error);
            }
        }
    }

    IEnumerator UnSubscribe(Action done, Action<string> error)
    {
        //send Api request
        using (WWW www = new WWW(UnSubscribeurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                string res = www.text.ToLower();
                Debug.Log(res);
                // Any "404" in the lower-cased body counts as failure, and in that case neither
                // done nor error is invoked.
                if (res.IndexOf("404") == -1)
                {
                    // Clears the store registration flag and, in free-for-48-hours mode, reopens
                    // the intro before reporting done.
                    Alraren.IsRegisteredViaStore = false;
                    if (Alraren.Instance.IsFreeFor48Hours)
                    {
                        Alraren.ShowIntro();
                    }
                    done.Invoke();
                }   
            }
            else
            {
                error.Invoke(www.error);
                Debug.Log("Error : ");
                Debug.Log(www.error);
            }
        }
    }

    IEnumerator Status(Action<bool> done)
    {
        //send Api request
        using (WWW www = new WWW(Statusurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                // Trace for a body containing "Subscribed": "True": the colon after the key is
                // found, +3 skips the colon, a space and the opening quote, and the next four
                // characters are compared with True. Anything else, such as Fals from False, gives
                // done(false).
                int pos = ReturnMessage.IndexOf("Subscribed");
                pos = ReturnMessage.IndexOf(":", pos) + 3;
                int pos2 = ReturnMessage.IndexOf(",", pos) - 1;
                string res = ReturnMessage.Substring(pos, 4);
                Debug.Log("res" + res);
                if (res == "True")
                {
                    done(true);
                }
                else
                {
                    done(false);
                }
            }
            else
            {
                done(false);
				Debug.Log("Error : ");
				Debug.Log(www.error);
            }
        }
    }


    IEnumerator PuConsume(string id,Action<bool> done)
    {
        // Adds the opt id to the consume base URL that Purchase built.
        Consumeurl = Consumeurl + "&id=" + id;
        Debug.Log(Consumeurl);
        using (WWW www = new WWW(Consumeurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                if (!string.IsNullOrEmpty(ReturnMessage))
                {
                    // Trace for "status": "consumed"}: the key starts at p, p+6 is its closing
                    // quote, p+7 the colon, p+8 a space and p+9 the opening quote, so p+10 is the
                    // first letter. pos2 is one before the brace, at the value's closing quote, so
                    // the substring is consumed.
                    int pos = ReturnMessage.IndexOf("status") + 10;
                    int pos2 = ReturnMessage.IndexOf("}", pos) - 1;
                    string ststus = ReturnMessage.Substring(pos, pos2 - pos);
                    Debug.Log(ststus);
                    if (ststus == "consumed")
                    {
                        Debug.Log("Confirmed");
                        done(true);
                    }
                    else
                    {
                        done(false);
                        Debug.Log("NotConfirmed");
                    }
                }
                else
                {
                    Debug.Log("404 Error");
                    // PuError here is the handler stored by the Purchase coroutine.
                    PuError("404 Error Page Not Found");
                    done(false);
                }
            }
            else
            {
				Debug.Log("Error : ");
				Debug.Log(www.error);
                done.Invoke(false);
                PuError.Invoke(www.error);
            }
        }
    }

    IEnumerator PuConfirmation()
    {
        // Reads the id from the stored purchase response: it starts three characters after the
        // start of "OptId" and ends one character before the next comma, and the result becomes
        // the whole query string of the URL.
        int pos = ReturnMessage.IndexOf("OptId") + 3;
        int pos2 = ReturnMessage.IndexOf(",", pos) - 1;
        string optId = ReturnMessage.Substring(pos, pos2 - pos);
        string confirmcode = PuConfirmText.text;
        // Unlike Confirmation, this URL has no service_name segment.
        Confirmurl = MainURl + "/v3/confirm/" + token + "/" + PhoneNumber + "/" + confirmcode +"?"+ optId;
        // StartCoroutine runs this body synchronously up to the first yield, so the waiting panel
        // that ConfirmPUCode turned on is hidden again in the same call, before the request
        // returns.
        WaitingPanel.SetActive(false);
        using (WWW www = new WWW(Confirmurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                ReturnMessage = www.text;
                Debug.Log(ReturnMessage);
                if (!string.IsNullOrEmpty(ReturnMessage))
                {
                    // Uses the same +10 offset as PuConsume, but the value ends one character
                    // before the next comma, so "status": "waiting", gives waiting.
                    int statusStart = ReturnMessage.IndexOf("status") + 10;
                    int statusEnd = ReturnMessage.IndexOf(",", statusStart) - 1;
                    string staus = ReturnMessage.Substring(statusStart, statusEnd - statusStart);
                    // Cleared so that a retry starts with an empty field.
                    PuConfirmText.text = string.Empty;
                    // waiting hands the stored done callback and the same opt id to PuConsume,
                    // retry reopens the panel, and any other value calls neither callback.
                    if (staus == "waiting")
                    {
                        StartCoroutine(PuConsume(optId, OndoneConfrim));
                    }
                    else if (staus == "retry")
                    {
                        Debug.Log("Try Again");
                        ResendCode();
                    }
                }
                else
                {
                    OndoneConfrim(false);
                    PuError("Error : Page Not Found");
                }
            }
            else
            {
                OndoneConfrim(false);
                PuError.Invoke(www.error);
				Debug.Log(www.error);
            }
        }
    }

    IEnumerator Confirmation()
    {

        // Trace for a body with Id": "abc": "Id" starts at p, p+2 is the quote, p+3 the colon, p+4
        // a space and p+5 the opening quote. So p+6 is a, and the id runs to the next quote.
        int pos = ReturnMessage.IndexOf("Id") + 6;
        int pos2 = ReturnMessage.IndexOf('"', pos);
        string optId = ReturnMessage.Substring(pos, pos2 - pos);
        Debug.Log("Opt ID : " + optId);
        string confirmcode = ConfirmText.text;
        Confirmurl = MainURl + "/v3/confirm/" + service_name + "/" + token + "/" + PhoneNumber + "/" + confirmcode + "?opt_id=" + optId;
        WaitingPanel.SetActive(false);
        using (WWW www = new WWW(Confirmurl))
        {
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                string res = www.text;
				Debug.Log (res);
                // +2 skips the colon and one space, so a body with "Status": 500 gives the three
                // characters 500.
                pos = res.IndexOf("Status");
                pos = res.IndexOf(":", pos) + 2;
                string status = res.Substring(pos, 3);
                // A 500 sends the whole subscribe request again with the same phone and stored
                // callbacks, which reopens the confirm panel. The label is set after Subscribe so
                // that it replaces the text Subscribe just put there.
                if (status == "500")
                {
                    Subscribe(PhoneNumber , OndoneConfrim, PuError);
                    ConfirmLable.text = ": ﺪﯿﯾﺎﻤﻧ ﺩﺭﺍﻭ ﺍﺩﺪﺠﻣ ﺍﺭ ﺪﮐ . ﺖﺳﺍ ﻩﺎﺒﺘﺷﺍ ﺪﮐ";
                }
                else
                {
                    int subscribedPos = res.IndexOf("Subscribed");
                    subscribedPos = res.IndexOf(":", subscribedPos) + 3;
                    // Uses the same +3 offset and four-character check as Status.
                    status = res.Substring(subscribedPos, 4);
                    if (status == "True")
                    {
                        Debug.Log("Confirmed");
                        OndoneConfrim.Invoke(true);
                    }
                    else
                    {
                        Debug.Log("Not Succesfull");
                        OndoneConfrim.Invoke(false);
                    }
                }
            }
            else
            {
                Debug.Log("Unconfirmed ");
                OndoneConfrim.Invoke(false);
                Debug.Log(www.error);
            }
        }
    }

}
