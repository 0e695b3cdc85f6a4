using UnityEngine;
using System.Collections;
using System.IO;

namespace DDay.Localization
{
	public class DDLogoLocalization : MonoBehaviour {
		public string LocalizationLogoPath = "Localization/game_logo.png";
		
		IEnumerator Start() 
		{
			// Russian, English, French and German get their own folder; every other language falls
			// back to the default folder.
			if (Application.systemLanguage == SystemLanguage.Russian)
			{
				LocalizationLogoPath = "Localization_ru/game_logo.png";
			}
			else if (Application.systemLanguage == SystemLanguage.English)
			{
				LocalizationLogoPath = "Localization_en/game_logo.png";
			}
			else if (Application.systemLanguage == 	SystemLanguage.French)
			{
				LocalizationLogoPath = "Localization_fr/game_logo.png";
			}
			else if (Application.systemLanguage == 	SystemLanguage.German)
			{
				LocalizationLogoPath = "Localization_de/game_logo.png";
			}
			else 
			{
				LocalizationLogoPath = "Localization/game_logo.png";
			}
			
			string filename = Path.Combine (Application.streamingAssetsPath, LocalizationLogoPath);
			
			
			//if it's a Mobile Platform - use Unity's WWW loader
			if ( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer )
			{
				//This forces the correct format on the path
				if (!filename.Contains("://")){
					filename = "file://" + filename;//only if that hack's needed
				}
				
				WWW www = new WWW(filename); // also, maybe use WWW.EscapeURL()
				yield return www; // wait until the file has been loaded
				
				// The pivot (0.5, 0.5) centres the logo on the object.
				GetComponent<SpriteRenderer>().sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
			}
			else //We're testing in the Unity editor or Standalone and will use System.IO to bring in the file directly.
			{
				//1
				
				Texture2D tex = new Texture2D(4, 4);
				
				//2 
				FileStream fileStream = new FileStream (filename, FileMode.Open, FileAccess.Read);
				
				//3
				byte[] bytes = new byte[fileStream.Length];
				// Reads the whole file in one call, then closes it.
				fileStream.Read(bytes, 0, (int)fileStream.Length);
				fileStream.Close();
				
				// LoadImage resizes the 4x4 placeholder to the image's real size.
				tex.LoadImage(bytes); 
				
				//4 
				GetComponent<SpriteRenderer>().sprite = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
			}
		}
	}
}
