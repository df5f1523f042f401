/*
 * At start, parses the xmls/langs resource and finds the elements named after the selected
 * language. For each child whose name matches a scene object that has a myButton, and which has
 * child nodes, it sets that button's text to the first child's inner text.
 */
using UnityEngine;
using System.Xml;

public class XMLUtil : MonoBehaviour {

	// Use this for initialization
	void Start () {
		LoadLang();
	}

	void LoadLang()
	{
		TextAsset langs = (TextAsset)Resources.Load("xmls/langs"); 
		XmlDocument xmlDoc = new XmlDocument(); 
		xmlDoc.LoadXml(langs.text);

		XmlNodeList nodes = xmlDoc.GetElementsByTagName(staticsManager.SelectedLanguage); 

		foreach(XmlNode node in nodes)
		{
			if(node != null)
			{
				for(int i = 0; i < node.ChildNodes.Count; i++)
				{
					if(GameObject.Find(node.ChildNodes[i].Name) != null)
					{
						GameObject g = GameObject.Find(node.ChildNodes[i].Name);

						if(g.GetComponent<myButton>() != null && node.ChildNodes[i].ChildNodes.Count != 0)
						{
							myButton b = g.GetComponent<myButton>();
							b.text = node.ChildNodes[i].ChildNodes[0].InnerText;
						}
					}
				}
			}
		}
	}
}
