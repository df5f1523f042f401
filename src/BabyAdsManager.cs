/*
 * Keeps one persistent manager that downloads an XML ad list, builds image/link pairs from it and
 * hands them out in rotation. TryGetAds clears the list and starts the download coroutine. Once
 * isReady is true, GetNextAd cycles through the pairs and SetTextureByAd loads an ad image into a
 * material. The same XML also sets the saved isGame7New flag.
 */
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BabyAdsManager : MonoBehaviour {
	public const string IPAD_LINK_TO_SCREEN_ADS   = "http://www.ads-host.example/HipaHeyApp/AdsInner.xml";
	public const string IPAD_LINK_TO_INNER_ADS    = "http://www.ads-host.example/HipaHeyApp/Ads.xml";
	
	public const string IPHONE_LINK_TO_SCREEN_ADS = "http://www.ads-host.example/HipaHeyApp/AdsInnerIphone.xml";
	public const string IPHONE_LINK_TO_INNER_ADS  = "http://www.ads-host.example/HipaHeyApp/AdsIphone.xml";
	
	public const string ANDROID_LINK_TO_SCREEN_ADS = "http://www.ads-host.example/HipaHeyApp/AdsInnerAndroidGoogle.xml";
	public const string ANDROID_LINK_TO_INNER_ADS  = "http://www.ads-host.example/HipaHeyApp/AdsAndroidGoogle.xml";
	
	public const string AMAZON_LINK_TO_SCREEN_ADS = "http://www.ads-host.example/HipaHeyApp/AdsInnerAndroidAmazon.xml";
	public const string AMAZON_LINK_TO_INNER_ADS  = "http://www.ads-host.example/HipaHeyApp/AdsAndroidAmazon.xml";
	
	/// <summary>
	/// Null until a download has built it; TryGetAds resets it to null, so isReady stays false
	/// while a fetch runs.
	/// </summary>
	private ImageLinkCollection	imageLinkCollection;
	
	public static bool amazonBuild = false;		// Desides if we build for amazon or google.
	
	public ImageLinkPair currentAd;
	public string currAdLink;
	public static BabyAdsManager instance = null;
	public bool isReady
	{
		get
		{
			if((imageLinkCollection != null) && (imageLinkCollection.Length > 0))
				return true;
			return false;
		}
	}

    /// <summary>
    /// Stored in PlayerPrefs under GAME_7_NEW; reads true when nothing has been saved yet, because
    /// the default is 1.
    /// </summary>
    public static bool isGame7New
    {
        get
        {
            return PlayerPrefs.GetInt("GAME_7_NEW",1) ==1;
        }
        set
        {
            PlayerPrefs.SetInt("GAME_7_NEW", value? 1 : 0);
        }
    }

	public static string AdsLink
	{
		get
		{
			if(BabyAdsManager.amazonBuild)
			{
				return AMAZON_LINK_TO_SCREEN_ADS;
			}
			else
			{
				return ANDROID_LINK_TO_SCREEN_ADS;	
			}
		}
	}
	public static string AdsInnerLink
	{
		get
		{
			if(BabyAdsManager.amazonBuild)
			{
				return AMAZON_LINK_TO_INNER_ADS;
			}
			else
			{
				return ANDROID_LINK_TO_INNER_ADS;	
			}
		}
	}

	/// <summary>
	/// Starts at -1 so that the first GetNextAd call returns index 0.
	/// </summary>
	private int currAdIndex = -1;

	void Awake()
	{
		//2 Scenes can reach here, so destroy super dupers.
		Object[] cloneManagersGos = GameObject.FindObjectsOfType(typeof(BabyAdsManager));
		
		// FindObjectsOfType counts this object too, so more than one means an earlier manager
		// survived a scene load and this newcomer removes itself.
		if(cloneManagersGos.Length > 1)
		{
			Destroy(this.gameObject);
			return;
		}
		else
		{		
		    DontDestroyOnLoad(this);
			instance = this;
		}
		
	}
	
	/// <summary>
	/// Start this coroutine to get our Ad(s).
	/// Once it's over, call GetNextAd() to retrieve our ad.
	/// </summary>
	/// <param name='linkToAdsXml'>
	/// Link to ads xml.
	/// </param>
	public void TryGetAds(string linkToAdsXml)
	{
		imageLinkCollection = null;
		currAdLink = linkToAdsXml;
		StartCoroutine("TryGetAdsRoutine", linkToAdsXml);
	}
	
	IEnumerator TryGetAdsRoutine(string linkToAdsXml)
	{
		// With no network the collection stays null, so isReady remains false and no ads can be
		// handed out.
		if(Application.internetReachability != NetworkReachability.NotReachable)
		{
			XmlDocument dom = new XmlDocument();
			dom.XmlResolver = null;
			
			WWW www = new WWW(linkToAdsXml);
			while(!www.isDone)
				yield return 0;
			
			string resultXML = string.Empty;
			
			try
			{
				string temp = string.Empty;
				if(string.IsNullOrEmpty(www.error))
				{	
					temp = www.text;
				}
				else
				{
					Debug.Log("Error downloading XML file: " + www.error);
					IntroSceneManager.instance.GoMainMenu();
				}
				// Escapes every ampersand so that URL query strings inside the elements can be
				// parsed as XML.
				temp = temp.Replace("&", "&amp;");
				
				resultXML += temp;
				Debug.Log(resultXML);
				
				dom.LoadXml(resultXML);
			}
			catch(XmlException e)
			{
				Debug.Log("Error loading downloaded XML file " + e.Message);
				IntroSceneManager.instance.GoMainMenu();
			}
			try
			{
				imageLinkCollection = new ImageLinkCollection();
				// Each child of the root must hold Image and URL elements; a missing one throws,
				// the catch logs it, and pairs added before it stay in the collection.
				foreach(XmlNode node in dom.ChildNodes[0].ChildNodes)
				{
					Debug.Log(node["URL"].InnerText);
					// Image URLs are rewritten from https to http before being stored; the link
					// URL is kept as it is.
					imageLinkCollection.Add(new ImageLinkPair(node["Image"].InnerText.Replace("https", "http"), node["URL"].InnerText));
				}
			}
			catch
			{
				Debug.Log("Error generating Image-Link Collection from XML Document");
			}
			
			// Second pass over the same children: any node whose whole text parses as true or
			// false sets isGame7New, so the last such node wins.
			if(dom.ChildNodes.Count > 0)
			foreach(XmlNode node in dom.ChildNodes[0].ChildNodes)
			{
                
				try
				{
                    Debug.Log(node.Name);


                    if(node != null)
                    {
                        bool b = true;
                        if(bool.TryParse(node.InnerText, out b))
                        {
                            isGame7New = b;                            
                        }
                    }
                }
                catch
                {
                    
                }
			}
		}
		else
		{
			Debug.Log("No Internet connection found, unable to download Ad XML");
		}
	}
	
	public ImageLinkPair GetNextAd()
	{
		currAdIndex++;
		
		// Wraps to 0 past the end, so with three ads the calls return indices 0, 1, 2, 0. Call
		// only once isReady is true, since a null or empty collection cannot be indexed.
		if(currAdIndex > imageLinkCollection.Length-1)
			currAdIndex = 0;
		
		currentAd = imageLinkCollection[currAdIndex];
		return currentAd;
	}
	
	public void SetTextureByAd(ImageLinkPair imageLinkPair, Material mat)
	{
		StartCoroutine(SetAdRoutine(imageLinkPair, mat));
	}
	
	IEnumerator SetAdRoutine(ImageLinkPair imageLinkPair, Material mat)
	{
		// Pairs with no image URL skip the download and leave the material's texture unchanged.
		if(imageLinkPair.imageURL != null && imageLinkPair.imageURL != string.Empty)
		{
			WWW www = new WWW(imageLinkPair.imageURL);
			while(!www.isDone)
				yield return 0;
			
			mat.mainTexture = www.texture;
		}
		yield return 0;
	}
}

public class ImageLinkPair
{
	public string imageURL;
	public string linkURL;
	
	public ImageLinkPair(string imageURL, string linkURL)
	{
		this.imageURL = imageURL;
		this.linkURL = linkURL;
	}
}

/// <summary>
/// Thin wrapper over a List that offers only appending, indexed reads and a count; an index outside
/// 0 to Length-1 throws from the list.
/// </summary>
public class ImageLinkCollection
{
	private List<ImageLinkPair> imageLinkList;
	public ImageLinkCollection()
	{
		imageLinkList = new List<ImageLinkPair>();
	}
	public void Add(ImageLinkPair pair)
	{
		imageLinkList.Add(pair);	
	}
	
	public ImageLinkPair this[int i]
	{
		get
		{
			return imageLinkList[i];
		}
	}	
	
	public int Length
	{
		get
		{
			return imageLinkList.Count;
		}
	}
}
