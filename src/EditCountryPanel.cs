/*
 * A country picker form. On first display it wires the Back and Finish buttons, reads country
 * names through LocListHelper.ReadLocalXML, adds one item per name under the scroll view and
 * copies the logged-in user's stored country into CurCountry. Tapping an item posts a choosing
 * notification that every item observes, and each item hides its own ChooseIcon unless its label
 * matches the posted name. Finish writes CurCountry to the user and closes the form.
 */
using System.Collections.Generic;
using ApplicationManager;
using Core;
using Tool;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class EditCountryPanel : BaseUIForm
{
    private List<string> countryList = new List<string>();

    public ScrollRect scrollRect; // AreaScrollView
 
    public GameObject ItemPre;
    
    public string CurCountry;

    public Button BackBtn;
    public Button FinishBtn;
    
    public override void Display()
    {
        base.Display();

        // A non-empty list means setup already ran, so returning here keeps later displays from
        // adding the button listeners, items and observers a second time.
        if (countryList.Count > 0)
        {
            return;
        }

        //Button Events
        BackBtn.onClick.AddListener(() =>
        {
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditCountryPanel);
        });

        FinishBtn.onClick.AddListener(() =>
        {
            //Save CountryChoosed
            Singleton<LoginUserManager>.getSingleton().User.SetCountry(CurCountry);
            
            UIManager.GetInstance().CloseOrReturnUIForms(UIConstant.EditCountryPanel);
        });
        
        //Items
        countryList = LocListHelper.ReadLocalXML();

        for (int i = 0; i < countryList.Count; i++)
        {
            //遍历初始化ALL
            GameObject objGood = Instantiate(ItemPre, scrollRect.content);
            UpdateItem(objGood, countryList[i]);
        }

        // With no logged-in user, CurCountry keeps whatever value it already held.
        if (Singleton<LoginUserManager>.getSingleton().User != null)
        {
            CurCountry = Singleton<LoginUserManager>.getSingleton().User.GetCountry();
        }
        
    }

    private void UpdateItem(GameObject obj, string data)
    {
        obj.gameObject.SetActive(true);

        string country = data;
        // The label text set here is what the observer below compares against, so two identical
        // names would both keep their icons lit after either one is tapped.
        obj.GetComponentInChildren<Text>().text= country ;
        
        //DefaultState
        obj.transform.Find("ChooseIcon").gameObject.SetActive(false);

        //BtnEvents
        obj.GetComponent<Button>().onClick.AddListener(() =>
        {
            // Posting first makes every other item hide its icon; this item's label equals the
            // posted name, so the observer leaves it alone and the next line lights it.
            Singleton<Notification>.getSingleton().Post(GameConstant.USER_EDIT_COUNTRY_CHOOSING, country);
            
            obj.transform.Find("ChooseIcon").gameObject.SetActive(true);
            
            CurCountry = country;
        });
        
        //Notifications
        Singleton<Notification>.getSingleton().AddObserver(GameConstant.USER_EDIT_COUNTRY_CHOOSING, o =>
        {
            if (obj.GetComponentInChildren<Text>().text != (string) o)
            {
                obj.transform.Find("ChooseIcon").gameObject.SetActive(false);
            }
        });
    }

    public override void Hiding()
    {
        base.Hiding();
    }
}
