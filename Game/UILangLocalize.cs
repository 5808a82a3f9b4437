/*
 * Translates its UILabel's text when the component starts and again on each later enable. For any
 * language other than Chinese, it also swaps in a font loaded in Awake (comic for Vietnam and
 * Bahasa, FZJianZhi for Traditional Chinese) and sets spacingX to 0.
 */
using UnityEngine;

public class UILangLocalize : MonoBehaviour
{
	bool mStarted = false;
	Font vGo = null;

	public string value
	{
		set
		{
			if(!string.IsNullOrEmpty(value))
			{
				UIWidget widget = GetComponent<UIWidget>();
				
				UILabel lbl = widget as UILabel;
				if(lbl != null)
				{
					lbl.text = value;
				}
			}
		}
	}
	
	void Awake()
	{
		string vPath = string.Empty;
		if (LangLocalize.mb_sLocalLang == LangLocalize.E_LOCALLANG.Vietnam
			|| LangLocalize.mb_sLocalLang == LangLocalize.E_LOCALLANG.Bahasa)
		{
			vPath = "GUI/Font/comic";
		}
		else if (LangLocalize.mb_sLocalLang == LangLocalize.E_LOCALLANG.TraditionalChinese)
		{
			vPath = "GUI/Font/FZJianZhi";
		}
		vGo = Resources.Load(vPath) as Font;
	}
	
	void OnEnable()
	{
		// Before Start has run this is skipped, because Start performs the first translation.
		if(mStarted)
		{
			OnLocalize();
		}
	}
	
	void Start()
	{
		mStarted = true;
		OnLocalize();
	}
	
	void OnLocalize()
	{
		string sTextDefault = string.Empty;
		UILabel lb = GetComponent<UILabel>();
		if(lb != null)
		{
			sTextDefault = lb.text;
		}
		if(!string.IsNullOrEmpty(sTextDefault))
		{
			// The label now shows the result, so later enables look up the translated text. Get
			// returns that text unchanged when it isn't a key.
			string s = LangLocalize.Get(sTextDefault);
			this.value = s;
		}
		
		if(lb != null && LangLocalize.mb_sLocalLang != LangLocalize.E_LOCALLANG.Chinese)
		{
			lb.trueTypeFont = vGo;
			lb.spacingX = 0;
		}
	}
}
