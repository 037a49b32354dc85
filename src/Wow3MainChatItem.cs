/*
 * Renders one chat message with a coloured sender prefix and reacts to clicks on links inside the
 * message. A link containing a comma is read as x,y map coordinates and moves the world map there.
 * Otherwise, a link containing a colon has the part after the colon sent as a report id to view.
 */
using UnityEngine;
using System;
using LitJson;

public class Wow3MainChatItem : BaseMonoBehaviour
{
    public UILabel nameTxt;
    public UILabel msgTxt;
    public UISprite typeSp;
    public UILabel typeTxt;

    void OnClick()
    {
        if (msgTxt != null)
        {
            // GetUrlAtPosition returns the link under the last touch point, or nothing if the
            // click missed every link.
            string url = msgTxt.GetUrlAtPosition(UICamera.lastWorldPosition);
            if (!string.IsNullOrEmpty(url)&&url.Contains(","))
            {
                // The comma test comes first, so a link containing both a comma and a colon goes
                // to showPos.
                showPos(url);
            }
            else if (!string.IsNullOrEmpty(url) && url.Contains(":"))
            {
                string[] parts = url.Split(':');
                JsonData send = new JsonData();
                // For example, a link ending in ":42" sends id 42. A non-numeric second part makes
                // Convert.ToInt32 throw.
                send["id"] = Convert.ToInt32(parts[1]);
                Socket.Send(CMD.WorldWar_viewReport, send);
            }
        }
    }

    public void showPos(string url)
    {
        string[] pos = StringUtil.Split(url, ",");

        // The map moves only when the link splits into exactly two parts. Any other count does
        // nothing.
        if (pos.Length == 2)
        {
            BaseMonoBehaviour.main.showWorldWarPos(Convert.ToInt32(pos[0]), Convert.ToInt32(pos[1]));
        }
    }


    public void show(WorldWarChatData.WorldWarChatMsg info)
    {
      

        msgTxt.maxWidth = 350;
        msgTxt.color = Color.white;
        msgTxt.text = info.text;
        typeSp.spriteName = "channel" + info.type;
        string n = "[57FF72]";
        
        // The prefix is built as server dot, then the city tag, then the alliance tag (or the
        // localized fallback), all in green, followed by the role name in yellow.
        n += !String.IsNullOrEmpty(info.server) ? info.server + "." : string.Empty + "";
        if (!String.IsNullOrEmpty(info.city.ToString()))
        {
            wow_city_map wowCity = Cache.WowCityMapList[info.city];
            // A city id with no entry in the cache falls back to the literal tag [city].
            if (wowCity == null)
            {
                n += "[city]";
            }
            else
	        {
                n += "["+wowCity.name+"]";
	        }
        }
        n += String.IsNullOrEmpty(info.alliance) ? "[" + Manager.Language.GetString("Wow3Chat.zaiye") + "]" : "[" + info.alliance + "]";
        n += "[-]";
        n += "[EEC855]" + info.role_name + "[-]";


        nameTxt.text = n;
    }

}
