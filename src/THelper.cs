/*
 * Static helpers for a Unity game: looking up scene objects by name, formatting Unix times,
 * timers, counts, ranks and money, converting colours and UI rectangles, and angle math. Audio
 * settings are persisted in PlayerPrefs and turned into volumes that PlayMusic passes to
 * MusicManager and PlaySound applies to one-shot playback on the active AudioListener. Banner,
 * interstitial and rewarded-video ads run through GoogleMobileAd. Init_GoogleMobileAd runs once
 * and wires events that set the ready flags and run stored callbacks. Remove_AD_Flag decides
 * whether ads show and whether AD_Height reserves space. All state lives in static fields shared
 * by every caller.
 */
using UnityEngine;
using System.Security.Cryptography;
using System;
using System.Text;
using System.Text.RegularExpressions;
using Miscellaneous;
using SimpleJson;
using System.Net.NetworkInformation;
using System.Linq;
using UnityEngine.UI;

public class THelper
{
	/// <summary>
	/// Each name spells its value in binary, so b1010 is 10 and b0111 is 7.
	/// </summary>
	public const byte b0000 = 0;
	public const byte b0001 = 1;
	public const byte b0010 = 2;
	public const byte b0011 = 3;
	public const byte b0100 = 4;
	public const byte b0101 = 5;
	public const byte b0110 = 6;
	public const byte b0111 = 7;
	public const byte b1000 = 8;
	public const byte b1001 = 9;
	public const byte b1010 = 10;
	public const byte b1011 = 11;
	public const byte b1100 = 12;
	public const byte b1101 = 13;
	public const byte b1110 = 14;
	public const byte b1111 = 15;
	
	
	/////////////////////////////////////////////////////////////////
	///////////////// 程式專用 !! /////////////////
	/////////////////////////////////////////////////////////////////
	private static AudioListener mListener;	//AudioListener 設為static,這樣才不用每次播音效時都還要FindObjectsOfType
	/// <summary>
	/// Set by the first read or any write of soundVolume, so the "Sound" key is read from
	/// PlayerPrefs at most once.
	/// </summary>
	private static bool mLoaded = false;    //Sound 檔案有無先讀取
	private static float mGlobalVolume = 1f; //Sound 音效音量
	/// <summary>
	/// Permanent ad removal, combined with Remove_AD_Time in Remove_AD_Flag.
	/// </summary>
	public static bool Remove_AD_Flag0 = false;//去廣告的
	/// <summary>
	/// Unix time in seconds until which ads stay removed; Remove_AD_Flag compares it with
	/// UnixTimeNow().
	/// </summary>
	public static long Remove_AD_Time=0;//去廣告時間
	public static int Remove_AD_Day = 0;//玩家日數
	/// <summary>
	/// Banner height in device pixels cached by AD_Height; 0 means it is not yet known.
	/// </summary>
	private static float FAD_Height = 0;
	/////////////
	//Unity Ads//
	/////////////
	public const bool Unity_Ads_TestMode = false;
	/////////////
	//Admob Ads//
	/////////////
	public const string ANDROID_BANNERS_AD_UNIT_ID = "YOUR_ANDROID_BANNER_AD_UNIT_ID";
	public const string ANDROID_INTERSTISIALS_AD_UNIT_ID = "YOUR_ANDROID_INTERSTITIAL_AD_UNIT_ID";
	public const string ANDROID_REWARDEDVIDEO_UNIT_ID = "YOUR_ANDROID_REWARDED_VIDEO_AD_UNIT_ID";
	public const string IOS_BANNERS_AD_UNIT_ID = "YOUR_IOS_BANNER_AD_UNIT_ID"; //if there is no iOS Adunit，defult will show test ads
	public const string IOS_INTERSTISIALS_AD_UNIT_ID = "YOUR_IOS_INTERSTITIAL_AD_UNIT_ID"; //if there is no iOS Adunit，defult will show test ads
	public const string IOS_REWARDEDVIDEO_UNIT_ID = "YOUR_IOS_REWARDED_VIDEO_AD_UNIT_ID";
	public const string AppID = "com.mivotec.PlayBlockPuzzle";
	public const string Unity_Ads_AppID = "YOUR_UNITY_ADS_GAME_ID";
	/// <summary>
	/// Created lazily by the AdMob_Banner property and null until then, so every direct use checks
	/// it for null first.
	/// </summary>
	private static GoogleMobileAdBanner FAdMob_Banner;
	/// <summary>
	/// True after the loaded event and false again once the video closes.
	/// </summary>
	public static bool IsRewardedVideoAd_Flag = false;           //Admob RewardedVideo
	/// <summary>
	/// Stored by ShowRewardedVideoAd, run once by OnRewardedVideoAdClosed and then cleared.
	/// </summary>
	private static Action FShowRewardedVideoAd_callBack;         //show RewardedVideo 立即播放
    /// <summary>
    /// Time.time of the last interstitial shown. It starts at 0, so during the first
    /// ShowBanner_Delay_Time seconds of play a non-immediate interstitial is skipped.
    /// </summary>
    private static float ShowBanner_Time;                        //show Admob_InterstitialAd 間隔時間
    /// <summary>
    /// Set by the loaded event and cleared by the opened event, so one loaded ad is shown at most
    /// once.
    /// </summary>
    public static bool IsInterstisialsAd_Flag = false;     //Admob InterstitialAd
	private static Action FShow_Admob_InterstitialAd_callBack;   //show Admob_InterstitialAd 立即播放
	public static float ShowBanner_Delay_Time = 180;        	 //show Admob_InterstitialAd 間隔時間

    /// <summary>
    /// 0 means the banner refresh timer has not started; the first Refresh_AdMob_Banner call sets
    /// it.
    /// </summary>
    private static float FRefresh_AdMob_Banner_Time;
    

    /// <summary>
    /// 播放的音樂名稱 用來判斷是否已經播放音樂
    /// </summary>
    private static string FMusic_name = string.Empty;

	///////////////////////////////////////////////
	///////////////// Const !! /////////////////
	//////////////////////////////////////////////
	public static UnityEngine.GameObject Get_GameObject(string _name,bool throw_error=true)
	{
		// GameObject.Find only finds active objects. With throw_error false, a missing or inactive
		// object gives null instead of an exception.
		UnityEngine.GameObject _obj = UnityEngine.GameObject.Find (_name);
		if (_obj == null)
		{
			if(throw_error)
			{
				throw new Exception(_name + "(game object) is null !!!");
			}
		}
		return _obj;
	}
	
	/// <summary>
	/// Same lookup as Get_GameObject, then the component of type T. Each failure throws, or returns
	/// null when throw_error is false.
	/// </summary>
	public static T Get_Component<T>(string _name,bool throw_error=true) where T : Component
	{
		UnityEngine.GameObject _obj = UnityEngine.GameObject.Find (_name);
		if (_obj == null) 
		{
			if(throw_error)
			{
				throw new System.Exception(_name + "(game object) is null !!!");
			}
			return null;
		}
		
		UnityEngine.Component _Component = _obj.GetComponent<T>();
		if (_Component == null) 
		{
			if(throw_error)
			{
				throw new System.Exception(_obj.name + "(game object) is null !!!");
			}
			return null;
		}
		return _Component as T;
	}	

	public static long UnixTimeNow()
	{  
		// Whole seconds since 1970-01-01 UTC, truncated toward zero by the cast.
		TimeSpan _TimeSpan = DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);  
		return (long)_TimeSpan.TotalSeconds;  
	}
	public static double UnixMillisecondsNow()
	{
		TimeSpan _TimeSpan = DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);  
		return _TimeSpan.TotalMilliseconds;
	}
	//time convert int to DateTime
	public static DateTime UnixTimeStampToDateTime( double unixTimeStamp)
	{
		// Unix timestamp is seconds past epoch
		DateTime dtDateTime = new DateTime(1970,1,1,0,0,0,0,System.DateTimeKind.Utc);
		// The epoch is built as UTC so that ToLocalTime shifts it into the device's time zone; 0
		// becomes midnight 1970-01-01 UTC shown as local time.
		dtDateTime = dtDateTime.AddSeconds( unixTimeStamp ).ToLocalTime();
		return dtDateTime;
	}
	//DateTime Print_DateTime yyyy-MM-dd hh:mm:ss
	public static string Print_DateTime_Hour(int time) {
		return UnixTimeStampToDateTime(time).ToString("yyyy-MM-dd hh:mm:ss");
	}

	//convet int to date in 1970
	public static string Print_DateTime(int time){
		// Converts the Unix seconds to local time and then to relative text such as "5 minutes
		// ago".
		return Print_DateTime (UnixTimeStampToDateTime(time));
		
	}
	public static string Print_DateTime( string _str) {
		try{
			// Convert.ToDateTime parses with the current culture. A FormatException is logged and
			// gives an empty string.
			return Print_DateTime(Convert.ToDateTime(_str));
		}catch(FormatException ex)
		{
			UnityEngine.Debug.Log(_str);
			UnityEngine.Debug.Log(ex.Message);
			return string.Empty;
		}
	}
	public static string Print_Timer( float _time)
	{
		// Minutes, seconds and hundredths of a float second count; 125.5 gives M=2, S=5, MS=50, so
		// "02:05.50".
		int M = (int)(_time/60);
		int S = (int)(_time%60);
		int MS = (int)((_time*100)%100);
		return string.Format("{0:00}:{1:00}.{2:00}",M,S,MS);
	}
	public static string Print_Hour_Time(long _sec)
	{
		// Negative input gives zeros; more than one day gives days with one decimal, for example
		// 129600 gives "1.5Day"; exactly 86400 still takes the clock branch and prints "24:00:00".
		if(_sec<0)
		{
			return "00:00:00";
		}else if(_sec>3600*24)
		{
			return string.Format("{0:#.#}Day",(_sec/3600f/24.0f));
		}else {
			
			// The clock branch splits the seconds; 3725 gives 1 hour, 2 minutes, 5 seconds, so
			// "01:02:05". Hours are not wrapped, so values up to 24 can appear.
			int secondsValue = (int)(_sec) % 60;
			int minutesValue = (int)(_sec / 60) % 60;
			int hoursValue = (int)(_sec / 60 / 60);
			return string.Format("{0:00}:{1:00}:{2:00}",hoursValue,minutesValue,secondsValue);
		}
	}
	/// <summary>
	/// Print_Waiting_Time 自己加的字串
	/// </summary>
	public static string Print_Waiting_Time(string _str) {
		try{
			// Time left until the parsed moment. A past moment is negative and prints "00:00:00".
			// Unparseable text returns the exception message instead.
			TimeSpan _st = Convert.ToDateTime(_str) - DateTime.Now;
			return Print_Hour_Time((long)_st.TotalSeconds);
		}catch(FormatException ex)
		{
			return ex.Message;
		}
	}
	/// <summary>
	/// Print_DateTime 自己加的字串
	/// </summary>
	public static string Print_DateTime(DateTime date){
		// Elapsed time from date to now mapped onto buckets. For 50 minutes, delta is 3000
		// seconds, which is under 90*60, so the result is "an hour ago". For 100 minutes the
		// result is "1 hours ago". Dates in the future give "Now". Anything from three days up
		// gives the absolute date.
		TimeSpan ts = new TimeSpan(DateTime.Now.Ticks - date.Ticks);
		double delta = ts.TotalSeconds;
		
		if (delta < 0) {
			return "Now";
		}
		if (delta < 1 * 60) {
			// delta is under a minute here, so ts.Seconds equals the whole elapsed seconds.
			return ts.Seconds == 1 ? "one second ago" : ts.Seconds + " seconds ago";
		}
		if (delta < 2 * 60) {
			return "a minute ago";
		}
		if (delta < 45 * 60) {
			return ts.Minutes + " minutes ago";
		}
		if (delta < 90 * 60) {
			return "an hour ago";
		}
		if (delta < 24 * 60 * 60) {
			return ts.Hours + " hours ago";
		}
		if (delta < 48 * 60 * 60) {
			return "yesterday";
		}
		if (delta < 3 * 24 * 60 * 60) {
			// Only deltas from 48 up to 72 hours reach this line, so ts.Days is always 2.
			return ts.Days + " days ago";
		}
		return date.ToString("yyyy-MM-dd hh:mm:ss");
	}

	
	private static UnityEngine.GameObject _getChild_GameObject(UnityEngine.GameObject _obj,string _name)
	{	
		// GetComponentsInChildren includes the parent's own Transform first and skips inactive
		// children. The first name match in this order wins, and that can be the parent itself.
		UnityEngine.Transform[] _allChildren = _obj.transform.GetComponentsInChildren<UnityEngine.Transform>();
		UnityEngine.GameObject _child = null;
		foreach (UnityEngine.Transform _item in _allChildren) {
			_child = _item.gameObject;
			if(_child.name  == _name)
				break;
			// Reset so that a loop that finds no match returns null instead of the last child
			// visited.
			_child = null;
		}
		return _child;
	}
	public static UnityEngine.GameObject GetChild_GameObject(UnityEngine.GameObject _parent,string _name,bool throw_error=true)
	{
		UnityEngine.GameObject _child = _getChild_GameObject( _parent,_name);
		if(throw_error)
		{
			if (_child == null) 
			{
				throw new System.Exception(_parent.name + " Child " + _name + "(game object) is null !!!");
			}
		}

		return _child;
	}

	
	public static T GetChild_Component<T>(UnityEngine.GameObject _parent,string _name,bool throw_error=true) where T : Component
	{
		// With throw_error false, a missing child has already come back as null and is passed on.
		UnityEngine.GameObject _child = GetChild_GameObject(_parent,_name,throw_error);
		if(_child == null)
			return null;
		
		UnityEngine.Component _Component = _child.GetComponent<T>();
		// A missing component throws only when throw_error is true; otherwise the as-cast yields
		// null.
		if (throw_error == true && _Component == null)
		{
			throw new System.Exception(_child.name + " Child " + _name + " is null !!!");
		}
		return _Component as T;
	}
	
	//離開遊戲
	public static void Exit()
	{
		Application.Quit();
	}

	public static string MD5Hash(byte[] _bytes)
	{			
		// ComputeHash fills md5.Hash, which is read back. Each byte becomes two lowercase hex
		// digits, giving a 32-character string.
		MD5 md5 = new MD5CryptoServiceProvider();
		md5.ComputeHash(_bytes);
		byte[] hash = md5.Hash;
		
		StringBuilder strbuilder = new StringBuilder();
		for (int i = 0; i < hash.Length; i++) {
			strbuilder.Append( hash[i].ToString( "x2" ) );
		}
		return strbuilder.ToString();
	}

	//字串轉MD5
	public static string MD5Hash(string text)
	{
		//直接Encoding編碼，不需要建立新byte陣列
		var bytes = System.Text.Encoding.UTF8.GetBytes(text);
		//把string轉byte陣列
		return MD5Hash(bytes);
	}
	
	/// <summary>
	/// 檢查是否是Email
	/// </summary>
	/// <returns><c>true</c>, if email was ised, <c>false</c> otherwise.</returns>
	/// <param name="strEmail">String email.</param>
	public static bool IsEmail(string strEmail)
	{
		if (string.IsNullOrEmpty(strEmail))
		{
			return false;
		}
		// Anchored pattern. The local part allows letters, digits, underscore, hyphen and dot. The
		// domain is either dotted labels or a bracketed run of three numeric octets. It must end
		// in 2–4 letters or 1–3 digits, plus an optional closing bracket.
		Regex r = new Regex(@"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$");
		return r.IsMatch(strEmail);
	}

	//檢查是否為ＵＲＬ
	public static bool IsUrl(string strUrl)
	{
		if (string.IsNullOrEmpty(strUrl))
		{
			return false;
		}
		// Not anchored, so any string that contains an http or https host with at least one dot
		// matches, for example text with a link embedded in it.
		Regex r = new Regex(@"http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&=]*)?");
		return r.IsMatch(strUrl);
	}

	//音效音量)
	public static float soundVolume
	{
		get
		{
			// Lazily loads the "Sound" key, default 1. PlaySound multiplies by this value on top
			// of Sound_Volume, so both settings scale every sound effect.
			if (!mLoaded)
			{
				mLoaded = true;
				mGlobalVolume = PlayerPrefs.GetFloat("Sound", 1f);
			}
			return mGlobalVolume;
		}
		set
		{
			// Writes only on change. Marking mLoaded stops a later get from overwriting the new
			// value with the stored one.
			if (mGlobalVolume != value)
			{
				mLoaded = true;
				mGlobalVolume = value;
				PlayerPrefs.SetFloat("Sound", value);
			}
		}
	}

	//是否有正在播放音樂
	public static bool isPlayMusic()
	{
		return MusicManager.isPlaying();
	}
	
	//播放音樂
	public static void PlayMusic(AudioClip clip, float fadeOut = 0f, float fadeIn = 0f, bool loop = false)
	{
		// This overload plays nothing while music is paused. It does not check Music_Flag, but
		// Music_Volume is 0 when music is off.
		if(FPauseMusic){
			return ;
		}
		MusicManager.play(clip, fadeOut, fadeIn);
		MusicManager.setVolume(Music_Volume,0);
		MusicManager.setLoop (loop);
	}
	private static bool FPauseMusic = false;
	//是否暫停
	public static bool isPauseMusic()
	{
		return FPauseMusic;
	}
	//停止音樂
	public static void StopMusic(float fadeOut = 0f)
	{
		// Clearing the name lets a later PlayMusic(name) with the same name start again.
		FMusic_name = string.Empty;
		MusicManager.stop(fadeOut);
	}
	//暫停音樂
	public static void PauseMusic()
	{
		// Pause and unpause do nothing while music is switched off, so FPauseMusic only changes
		// when music is enabled.
		if(!Music_Flag)return;
		FPauseMusic = true;
		MusicManager.pause ();
	}
	//繼續音樂
	public static void UnpauseMusic()
	{
		if(!Music_Flag)return;
		MusicManager.unpause ();
		FPauseMusic = false;
	}
	//播放音樂
	public static void PlayMusic(string name, float fadeOut = 0f, float fadeIn = 0f, bool loop = false) {
		if(!Music_Flag)return;
		// Asking for the track that is already playing changes nothing. Playing a named track also
		// clears the pause state and sets the volume to a quarter of Music_Volume; a slider at 0.8
		// gives 0.2.
		if(FMusic_name == name && MusicManager.isPlaying()){
			return;
		}
		FMusic_name = name;
		FPauseMusic = false;
		MusicManager.play(name, fadeOut, fadeIn);
		MusicManager.setVolume(Music_Volume*0.25f, 0);
		MusicManager.setLoop (loop);
	}
	//強制播放
	public static void Force_PlayMusic(string name, float fadeOut = 0f, float fadeIn = 0f, bool loop = false) {
		// Skips the Music_Flag and same-name checks and plays at full Music_Volume, which is still
		// 0 when music is switched off.
		FMusic_name = name;
		FPauseMusic = false;
		MusicManager.play(name, fadeOut, fadeIn);
		MusicManager.setVolume(Music_Volume, 0);
		MusicManager.setLoop (loop);
	}
	
	/// <summary>
	/// Plays the sound.
	/// </summary>
	/// <returns>The sound.</returns>
	/// <param name="clip">Clip.</param>
	public static AudioSource PlaySound(UnityEngine.AudioClip clip) { return PlaySound(clip, 1f); }
	/// <summary>
	/// Scales by Sound_Volume here and by soundVolume in the three-argument overload. With
	/// Sound_Volume 0.5 and soundVolume 1, the final volume is 0.5.
	/// </summary>
	public static AudioSource PlaySound(UnityEngine.AudioClip clip, float volume){ return PlaySound(clip, Sound_Volume * volume, 1f); }
	/// <summary>
	/// 目標物件是否已啟動。
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	[System.Diagnostics.DebuggerStepThrough]
	public static bool GetActive(GameObject go){ return go && go.activeInHierarchy; }
	
	/// <summary>
	/// 檢查目標物件是否可運作。
	/// </summary>
	[System.Diagnostics.DebuggerHidden]
	[System.Diagnostics.DebuggerStepThrough]
	public static bool GetActive(Behaviour mb){ return mb && mb.enabled && mb.gameObject.activeInHierarchy; }
	
	/// <summary>
	/// 安全呼叫播放音效
	/// </summary>
	public static AudioSource PlaySound (AudioClip clip, float volume, float pitch)
	{
		volume *= soundVolume;
		// Quiet sounds at 0.01 or below, or a null clip, play nothing and return null.
		if (clip != null && volume > 0.01f){
			// Searches again only when the cached listener was destroyed or is inactive, so most
			// calls skip FindObjectsOfType.
			if (mListener == null || !GetActive(mListener)){
				AudioListener[] listeners = UnityEngine.Object.FindObjectsOfType(typeof(AudioListener)) as AudioListener[];
				if (listeners != null){
					for (int i = 0; i < listeners.Length; ++i){
						if(GetActive(listeners[i])){
							mListener = listeners[i];
							break;
						}
					}
				}
				// With no active listener in the scene, one is added to the main camera, or to any
				// camera, so that sounds can still be heard.
				if (mListener == null){
					Camera cam = Camera.main;
					if (cam == null) cam = UnityEngine.Object.FindObjectOfType(typeof(Camera)) as Camera;
					if (cam != null) mListener = cam.gameObject.AddComponent<AudioListener>();
				}
			}
			if (mListener != null && mListener.enabled && GetActive(mListener.gameObject)){
				// One AudioSource on the listener's object is reused for every one-shot. Pitch is
				// a property of that source, so each call overwrites it.
				AudioSource source = mListener.GetComponent<AudioSource>();
				if (source == null) source =  mListener.gameObject.AddComponent<AudioSource>();
				source.pitch = pitch;
				source.PlayOneShot(clip, volume);
				return source;
			}
		}
		return null;
	}

	//swap 兩個物件
	public static void Swap<T>(ref T my, ref T other)
	{
		T temp = my;
		my = other;
		other = temp;
	}


    #region Screen_FrameRate
    //取得螢幕更新方式
    public static int Screen_FrameRate
	{
		get{
			// The first read stores the default of 30.
			if(!PlayerPrefs.HasKey("Screen_FrameRate")){
				PlayerPrefs.SetInt("Screen_FrameRate",30);
			}
			return PlayerPrefs.GetInt("Screen_FrameRate");
		}set{
			// Values are clamped to 15–60, so 120 is stored as 60. vSyncCount must be 0 for
			// targetFrameRate to take effect.
			value = Mathf.Clamp(value,15,60);
			PlayerPrefs.SetInt("Screen_FrameRate",value);
			QualitySettings.vSyncCount = 0;
			Application.targetFrameRate = value;
		}
	}
	//設定螢幕更新方式
	public static void Init_Screen_FrameRate()
	{
		// Applies the stored frame rate, normally once at startup, since nothing else sets
		// targetFrameRate until the setter runs.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = Screen_FrameRate;
	}
    //取得音樂開啟狀態
    public static bool Music_Flag{
		get{
			// Music defaults to on, and the default is written on the first read.
			if(!PlayerPrefs.HasKey("Music_Flag")){
				PlayerPrefs.SetInt("Music_Flag",1);
			}
			return PlayerPrefs.GetInt("Music_Flag")!=0;
		}set{
			if(value){
				PlayerPrefs.SetInt("Music_Flag",1);
			}else{
				PlayerPrefs.SetInt("Music_Flag",0);
			}
		}
	}
	//取得音樂音量
	public static float Music_Silder_Volume
	{
		get{
			if(!PlayerPrefs.HasKey("Music_Volume")){
				PlayerPrefs.SetFloat("Music_Volume",1);
			}
			return PlayerPrefs.GetFloat("Music_Volume");
		}set{
			PlayerPrefs.SetFloat("Music_Volume",value);
		}
	}
	public static float Music_Volume{
		get{
			// Effective music volume: the slider value, or 0 while music is switched off.
			return Music_Flag==true?Music_Silder_Volume:0;
		}
	}
	//2次肉眼
	public static bool Puzzle_Shadow_Flag{
		// Defaults to on; stored as 1 or 0.
		get{
			if(!PlayerPrefs.HasKey("Puzzle_Shadow_Flag")){
				PlayerPrefs.SetInt("Puzzle_Shadow_Flag",1);
			}
			return PlayerPrefs.GetInt("Puzzle_Shadow_Flag")==0?false:true;
		}set{
			PlayerPrefs.SetInt("Puzzle_Shadow_Flag",value==true?1:0);
		}
	}
    //取得音效開啟狀態
    public static bool Sound_Flag
	{
		get{
			// Sound effects default to on, and the default is written on the first read.
			if(!PlayerPrefs.HasKey("Sound_Flag")){
				PlayerPrefs.SetInt("Sound_Flag",1);
			}
			return PlayerPrefs.GetInt("Sound_Flag")!=0;
		}set{
			if(value){
				PlayerPrefs.SetInt("Sound_Flag",1);
			}else{
				PlayerPrefs.SetInt("Sound_Flag",0);
			}
		}
	}
	//取得音效音量
	public static float Sound_Silder_Volume
	{
		get{
			if(!PlayerPrefs.HasKey("Sound_Volume")){
				PlayerPrefs.SetFloat("Sound_Volume",1);
			}
			return PlayerPrefs.GetFloat("Sound_Volume");
		}set{
			PlayerPrefs.SetFloat("Sound_Volume",value);
		}
	}
	public static float Sound_Volume{
		get{
			// Effective sound volume: the slider value, or 0 while sound is switched off.
			return Sound_Flag==true?Sound_Silder_Volume:0;
		}
	}
	
    #endregion
	//取得設備ID
	public static string Get_Device_ID(){
		// In the editor the ID is the hardware address of the first Ethernet-type interface, as
		// hex digits without separators, or an empty string if there is none. On devices it is
		// SystemInfo.deviceUniqueIdentifier.
		if(Application.isEditor){
			NetworkInterfaceType _type = 0;
			String _deveiceID = string.Empty;
			NetworkInterface[] _NetworkInterface = NetworkInterface.GetAllNetworkInterfaces();
			foreach(NetworkInterface _nf in _NetworkInterface)    {
				_type = _nf.NetworkInterfaceType;
				if(_type == NetworkInterfaceType.Ethernet ||
				   _type == NetworkInterfaceType.GigabitEthernet ||
				   _type == NetworkInterfaceType.FastEthernetFx)    {
					_deveiceID = _nf.GetPhysicalAddress().ToString();
					break;
				}
			}
			return _deveiceID;
		}else{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	/// <summary>
	/// 整數轉成 123K or 123M
	/// </summary>
	public static string Print_KM_Number(int _value){
		// 999 prints as is, 1500 gives "1.5K", and 2345678 gives "2.35M". Negative values fall
		// into the first branch and print plainly.
		if(_value<1000){
			return string.Format("{0}",_value);
		}else	if(_value<1000000){
			return string.Format("{0:#.##}K",_value/1000.0f);
		}else{
			return string.Format("{0:#.##}M",_value/1000000.0f);
		}
	}
	/// <summary>
	/// 整數轉成 $123K or $123M
	/// </summary>
	public static string Print_Chip(long _value){
		// The sign is taken off before formatting, so -2500 gives "-$2.5K".
		if(_value<0){
			return "-$"+Print_KM_Number(-_value);
		}else{
			return "$"+Print_KM_Number(_value);
		}
	}
	/// <summary>
	/// Adds a G step above one billion, so 3000000000 gives "3G".
	/// </summary>
	public static string Print_KM_Number(long _value){
		if(_value<1000){
			return string.Format("{0}",_value);
		}else	if(_value<1000000){
			return string.Format("{0:#.##}K",_value/1000.0f);
		}else	if(_value<1000000000){
			return string.Format("{0:#.##}M",_value/1000000.0f);
		}else{
			return string.Format("{0:#.##}G",_value/1000000000.0f);
		}
	}
	
	
	public static object Decode_WWW_Data(string text)
	{
		object _value = null;
		try{
			
			// Returns the "data" member of a JSON object. Invalid JSON, null text or a missing key
			// all give null, because every exception is swallowed.
			JsonObject _jsonObj = SimpleJson.SimpleJson.DeserializeObject<JsonObject> (text);
			_jsonObj.TryGetValue("data",out _value);
		}catch{}
		return _value;
	}
	
	/// <summary>
	/// 是否在攝影機輻射範圍
	/// </summary>
	public static bool isVisible(Camera _cam,RectTransform _tran) {
		// Projects the four corners to screen pixels and takes their bounding box. Even a partial
		// overlap with the screen counts as visible.
		Rect screenRect = new Rect (0, 0, Screen.width, Screen.height);
		Vector3[] corners	= new Vector3[4];
		_tran.GetWorldCorners(corners);
		corners[0] = RectTransformUtility.WorldToScreenPoint(_cam, corners[0]);
		corners[1] = RectTransformUtility.WorldToScreenPoint(_cam, corners[1]);
		corners[2] = RectTransformUtility.WorldToScreenPoint(_cam, corners[2]);
		corners[3] = RectTransformUtility.WorldToScreenPoint(_cam, corners[3]);
		
		float max_y = Mathf.Max(new float[] { corners[0].y, corners[1].y, corners[2].y, corners[3].y });
		float min_y = Mathf.Min(new float[] { corners[0].y, corners[1].y, corners[2].y, corners[3].y });
		
		float max_x = Mathf.Max(new float[] { corners[0].x, corners[1].x, corners[2].x, corners[3].x });
		float min_x = Mathf.Min(new float[] { corners[0].x, corners[1].x, corners[2].x, corners[3].x });
		
		Rect rect_Tran = new Rect 
			(min_x,
			 min_y,
			 max_x - min_x,
			 max_y - min_y);
		
		return	screenRect.Overlaps(rect_Tran);
	}
	public static Rect GetScreenRect(RectTransform rectTransform)
	{
		Vector3[] corners = new Vector3[4];
		rectTransform.GetWorldCorners(corners);
		
		// Starting from infinities lets the first corner set every bound. The box stays
		// axis-aligned even when the rect is rotated.
		float xMin = float.PositiveInfinity;
		float xMax = float.NegativeInfinity;
		float yMin = float.PositiveInfinity;
		float yMax = float.NegativeInfinity;

		for (int i = 0; i < 4; i++)
		{
			// For Canvas mode Screen Space - Overlay this will be Vector3.zero
			Vector3 screenCoord = RectTransformUtility.WorldToScreenPoint(null, corners[i]);

			if (screenCoord.x < xMin)
				xMin = screenCoord.x;
			if (screenCoord.x > xMax)
				xMax = screenCoord.x;
			if (screenCoord.y < yMin)
				yMin = screenCoord.y;
			if (screenCoord.y > yMax)
				yMax = screenCoord.y;
		}
		
		Rect result = new Rect (xMin, yMin, xMax - xMin, yMax - yMin);
		
		return result;
	}
	//將 Color(unity) 轉換成出 16 進位色碼
	public static string ColorToHex(UnityEngine.Color32 color) {
		// "RRGGBB" in uppercase hex with alpha dropped; (255,128,0) gives "FF8000".
		string hex = color.r.ToString("X2") + color.g.ToString("X2") + color.b.ToString("X2");
		return hex;
	}
	//將 16 進位色碼轉換為Color(unity)
	public static Color HexToColor(string hex) {
		// Expects at least six hex characters with no leading '#'. "FF8000" gives (255,128,0) and
		// is always opaque. Shorter text throws ArgumentOutOfRangeException; non-hex text throws
		// FormatException.
		byte r = byte.Parse(hex.Substring(0,2), System.Globalization.NumberStyles.HexNumber);
		byte g = byte.Parse(hex.Substring(2,2), System.Globalization.NumberStyles.HexNumber);
		byte b = byte.Parse(hex.Substring(4,2), System.Globalization.NumberStyles.HexNumber);
		return new Color32(r,g,b,255);
	}
	/// <summary>
	/// 顯示表單
	/// </summary>
	/// <param name="_rt">Rect Transform</param>
	/// <param name="_rw">百分比 w</param>
	/// <param name="_rh">百分比 h</param>
	public static void Show_Form(RectTransform _rt,float _rw=0,float _rh=0)
	{
		// Stretches the rect over its parent, then insets it by fractions of a 1080x1920
		// reference. The top gets an extra 170 for the ad area. _rw=0.1 and _rh=0.05 give 108 on
		// each side, 96 at the bottom and 266 at the top.
		_rt.anchoredPosition = Vector2.zero;
		float ad_height = 170f;
		_rt.offsetMax = new Vector2(-1080f*_rw,-1920f*_rh-ad_height);
		_rt.offsetMin = new Vector2(1080f*_rw,1920f*_rh);
		_rt.anchorMax = new Vector2(1,1);
		_rt.anchorMin = new Vector2(0,0);
	}

	/// <summary>
	/// 設定畫面Alpha值
	/// </summary>
	/// <param name="_color">Current Color</param>
	/// <param name="_alpha">Alpha</param>
	public static Color SetColorAlhpa(Color _color,float _alpha)
	{
		return new Color(_color.r,_color.g,_color.b,_alpha);
	}

	
	/// <summary>
	/// Print Rank
	/// </summary>
	/// <param name="_rank">rank index</param>
	/// <param name="_th_flag">if true , >8 print Nth else print #N</param>
	public static string Print_Rank(int _rank,bool _th_flag){
		// _rank is zero-based. 0–2 give "1st", "2nd" and "3rd", and 3–8 give "4th" to "9th". From
		// 9 up, the result is "10th" or "#10" depending on _th_flag. Negative ranks print "---".
		string _result = string.Empty;
		if(_rank>=0){
			switch(_rank)
			{
			case 0:
				_result = "1st";
				break;
			case 1:
				_result = "2nd";
				break;
			case 2:
				_result = "3rd";
				break;
			case 3:
			case 4:
			case 5:
			case 6:
			case 7:
			case 8:
				_result = string.Format("{0}th",_rank+1);
				break;
			default:
				if(_th_flag==true){
					_result = string.Format("{0}th",_rank+1);
				}else{
					_result = string.Format("#{0}",_rank+1);
				}
				break;
			}
		}else{
			_result = "---";
		}
		return _result;
	}

	//回傳角度變化量
	public static float ClampAngle(float angle)
	{
		// Wraps into 0–360 inclusive. -30 gives -30+360*1=330 and 725 gives 725-720=5. Values
		// already in 0–360 come back unchanged.
		if(angle<0){
			return angle + (360*(int)(-angle/360+1));
		}
		if(angle>360){
			return angle - (360*(int)(angle/360));
		}
		return angle;
	}
	
	//依百分比變換畫面顏色
	public static Color Get_Larp_Color(Color _color,float _f){
		// Scales RGB by the clamped factor and keeps alpha, so 0.5 halves brightness and values
		// above 1 act as 1.
		_f = Mathf.Clamp01 (_f);
		return new Color(_color.r*_f,_color.g*_f,_color.b*_f,_color.a);
	}
	/// <summary>
	/// 列印輸贏得金錢
	/// </summary>
	/// <returns>print str</returns>
	/// <param name="_win_chip">if win you chip</param>
	public static string Print_Win_Chip(long _win_chip)
	{
		// "#,#" inserts the culture's group separator. 1234567 gives "+ $1,234,567" with comma
		// grouping, and -500 gives "- $500".
		if(_win_chip==0)
		{
			return "$ 0";
		}else if(_win_chip>0)
		{
			return string.Format("+ ${0:#,#}",_win_chip);
		}else{
			return string.Format("- ${0:#,#}",-_win_chip);
		}
	}
	/// <summary>
	/// Direction from vec1 to vec2 in the XY plane, from -π to π, counted counter-clockwise from
	/// +X.
	/// </summary>
	public static float AngleInRad(Vector3 vec1, Vector3 vec2)
	{ return Mathf.Atan2(vec2.y - vec1.y, vec2.x - vec1.x);   } 
 
	/// <summary>
	/// Angle of vec2 relative to vec1 in the XY plane, counted counter-clockwise from +Y and
	/// wrapped into 0–360. Up is 0, left is 90, down is 180 and right is 270.
	/// </summary>
	public static float AngleInDeg(Vector3 vec1, Vector3 vec2)     
	{         
		vec2.x-=vec1.x;
		vec2.y-=vec1.y;
		float _float;
		if(vec1.x>0)
		{
			_float = 360-(Mathf.Atan2(vec2.x, vec2.y)* 180 / (float)Math.PI)*-1;
		}else{
			_float = (Mathf.Atan2(vec2.x, vec2.y)* 180 / (float)Math.PI);
		}
		_float = -_float;
		while (_float > 360)
			_float -= 360;
		while (_float < 0)
			_float += 360;
		return _float ;
	}   
	/// <summary>
	/// Same convention as AngleInDeg, using X and Z. +Z is 0, -X is 90, -Z is 180 and +X is 270.
	/// </summary>
	public static float AngleInDeg1(Vector3 vec1, Vector3 vec2)     
	{         
		vec2.x-=vec1.x;
		vec2.z-=vec1.z;
		float _float;
		if(vec1.x>0)
		{
			_float = 360-(Mathf.Atan2(vec2.x, vec2.z)* 180 / (float)Math.PI)*-1;
		}else{
			_float = (Mathf.Atan2(vec2.x, vec2.z)* 180 / (float)Math.PI);
		}
		_float = -_float;
		while (_float > 360)
			_float -= 360;
		while (_float < 0)
			_float += 360;
		return _float ;
	}   
	/// <summary>
	/// Gets the direction from one position to another.
	/// </summary>
	/// <returns>The direction.</returns>
	/// <param name="_vec0">all center position.</param>
	/// <param name="_vec1">all my  position.</param>
	public static int Get_Dir(Vector3 _vec0,Vector3 _vec1)
	{
		// Buckets the AngleInDeg result. Left gives 6, down gives 4, right gives 2, and up gives
		// 0. The exact boundaries 225 and 315 also fall to 0.
		float angle = AngleInDeg (_vec0, _vec1);
		int dir = 0;
		
		if (angle > 45 && angle <= 135)
		{
			dir = 6;
		} 
		else if (angle > 135 && angle < 225)
		{
			dir = 4;
		} 
		else if(angle > 225 && angle < 315)
		{
			dir = 2;
		}else{
			dir = 0;
		}
		return dir;
	}

	
	/// <summary>
	/// True when ads are removed permanently or Remove_AD_Time is still in the future. Setting it
	/// to UnixTimeNow()+86400 removes ads for one day.
	/// </summary>
	public static bool Remove_AD_Flag{
		get{
			//驗證時間
			return Remove_AD_Flag0||Remove_AD_Time>THelper.UnixTimeNow();
		}
	}


	/// <summary>
	/// Returns 0 with ads removed. The height comes from the live banner and is persisted, or else
	/// from the cache, PlayerPrefs or a fallback of 80. It is scaled to a reference width: 160
	/// pixels on a 1080-wide portrait screen gives 160*800/1080, which rounds to 119.
	/// </summary>
	public static int AD_Height{
		get{
			if(Remove_AD_Flag){
				return 0;
			}
			if(FAdMob_Banner!=null&&FAdMob_Banner.IsOnScreen&&FAdMob_Banner.IsLoaded){
				FAD_Height = FAdMob_Banner.height;
				// GetFloat returns 0 for a missing key, so the first real banner height is always
				// written.
				if(FAD_Height!=PlayerPrefs.GetFloat("AD_Height")){
					PlayerPrefs.SetFloat("AD_Height",FAD_Height);
				}
			}else if(FAD_Height==0){
				if(PlayerPrefs.HasKey("AD_Height")){
					FAD_Height = PlayerPrefs.GetFloat("AD_Height");
				}else{
					FAD_Height = 80;
				}
			}
			if(Screen.width<Screen.height){
				return Mathf.RoundToInt(FAD_Height * 800 / Screen.width);
			}else{
				return Mathf.RoundToInt(FAD_Height * 1280 / Screen.width);
			}
		}
	}


    #region Admob Ad
    /// <summary>
    /// Init Admob and Banner and Interstisials
    /// </summary>
    private static void Init_GoogleMobileAd()
	{
		// Runs once per session, guarded by IsInited. A rewarded-video unit ID is set only on
		// iPhone and Android. The event handlers keep the flags and callbacks above up to date.
		if (!GoogleMobileAd.IsInited) {
			//Init
			GoogleMobileAd.Init();
			//Add Test Device
			GoogleMobileAd.AddTestDevice(string.Empty);
			// Add keywords.
			GoogleMobileAd.AddKeyword("game");
			GoogleMobileAd.TagForChildDirectedTreatment(false);
			//Add Banner/Interstisials Unit ID
			GoogleMobileAd.SetBannersUnitID(ANDROID_BANNERS_AD_UNIT_ID,IOS_BANNERS_AD_UNIT_ID,string.Empty);
			GoogleMobileAd.SetInterstisialsUnitID(ANDROID_INTERSTISIALS_AD_UNIT_ID,IOS_INTERSTISIALS_AD_UNIT_ID,string.Empty);

			//Add RewardedVideo Unit ID
			switch(Application.platform){
			case RuntimePlatform.IPhonePlayer:
				GoogleMobileAd.controller.SetRewardedVideoAdUnitID(IOS_REWARDEDVIDEO_UNIT_ID); break;
			case RuntimePlatform.Android:
				GoogleMobileAd.controller.SetRewardedVideoAdUnitID(ANDROID_REWARDEDVIDEO_UNIT_ID);break;
			}


			//Handle InAppRequests
			GoogleMobileAd.OnAdInAppRequest += OnInAppRequest;
			//RewardedVideoAd Event
			GoogleMobileAd.OnRewardedVideoLoaded += OnRewardedVideoLoaded;
			GoogleMobileAd.OnRewardedVideoAdClosed += OnRewardedVideoAdClosed;
			//InterstitialAd Event
			GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
			GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
			GoogleMobileAd.OnInterstitialClosed += OnInterstitialClosed;
			// Preloads the first interstitial; each later show loads the next one.
			GoogleMobileAd.LoadInterstitialAd();
		}
	}
	/// <summary>
	/// Gets the ad mob banner.
	/// </summary>
	/// <value>The ad mob banner.</value>
	private static GoogleMobileAdBanner AdMob_Banner
	{
		get{
			// Makes sure the ad library is set up before the banner is created.
			Init_GoogleMobileAd();
			
			if (FAdMob_Banner == null) 
			{
				// The banner is created once, at the top centre in smart size. ShowOnLoad is
				// false, so it appears through OnBannerLoadedAction.
				FAdMob_Banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
				FAdMob_Banner.OnLoadedAction += OnBannerLoadedAction;

				FAdMob_Banner.ShowOnLoad = false;
			}
			return FAdMob_Banner;
		}
	}
	private static void OnRewardedVideoAdClosed()
	{
		// Closing clears the ready flag and runs the stored callback once. It does not load
		// another video; LoadRewardedVideoAd starts the next load.
		IsRewardedVideoAd_Flag = false;
		if(FShowRewardedVideoAd_callBack!=null){
			FShowRewardedVideoAd_callBack();
			FShowRewardedVideoAd_callBack = null;
		}
	}
	private static void OnRewardedVideoLoaded()

	{
		IsRewardedVideoAd_Flag = true;
	}
	//Load Rewarded Video
	public static void LoadRewardedVideoAd()
	{
		GoogleMobileAd.LoadRewardedVideo();
	}
	//Show RewardedVideoAd
	public static void ShowRewardedVideoAd(Action _callBack)
	{
		// Stored before showing because the close event runs it. A second call before the close
		// replaces the first callback.
		FShowRewardedVideoAd_callBack = _callBack;
		GoogleMobileAd.ShowRewardedVideo ();
	}
	
	//因為需要記錄，才和廣告取到的金額有所差異
	private static void OnInAppRequest(string productId) {
		// Logs the product ID and always reports the in-app request as resolved successfully.
		Debug.Log ("In App Request for product Id: " + productId + " received");
		GoogleMobileAd.RecordInAppResolution (GADInAppResolution.SUCCESS); 
	}
	//init Interstitial Ad
	public static void Init_Admob_InterstitialAd()
	{
		Init_GoogleMobileAd();
	}
	private static void OnInterstisialsLoaded()
	{
		IsInterstisialsAd_Flag = true;
	}
	private static void OnInterstisialsOpen()
	{
		// Cleared on open so the same interstitial is not shown twice before the next loaded
		// event.
		IsInterstisialsAd_Flag = false;
	}
	private static void OnInterstitialClosed(){
		// Runs the callback stored by Show_Admob_InterstitialAd once, then drops it.
		if(FShow_Admob_InterstitialAd_callBack!=null){
			FShow_Admob_InterstitialAd_callBack();
			FShow_Admob_InterstitialAd_callBack = null;
		}

	}
	//Show Interstitial Ad
	public static void Show_Admob_InterstitialAd(bool _immediately,Action _callBack = null)
	{		
		// Without a loaded ad, with ads removed, or before the delay has passed since the last one
		// (unless _immediately), no ad shows and the caller goes on at once.
		if(Remove_AD_Flag || !IsInterstisialsAd_Flag || (!_immediately && Time.time-ShowBanner_Time<ShowBanner_Delay_Time)){
			if(_callBack!=null){
				_callBack();
			}
			return;
		}
		// Restarts the delay even for immediate shows, so a later non-immediate request waits the
		// full ShowBanner_Delay_Time.
		ShowBanner_Time = Time.time;
		// Set before showing: OnInterstitialClosed runs it.
		FShow_Admob_InterstitialAd_callBack = _callBack;
		GoogleMobileAd.ShowInterstitialAd();
		// Requests the next interstitial right after showing, so IsInterstisialsAd_Flag can turn
		// true again.
		GoogleMobileAd.LoadInterstitialAd();
	}
	public static void Refresh_AdMob_Banner(float _t=60)
	{
		//當時啟動遊戲時FRefresh_AdMob_Banner_Time == 0，所以將會在60秒後自動刷新。
		if(FRefresh_AdMob_Banner_Time==0){
			FRefresh_AdMob_Banner_Time = Time.time;
		}
		// Refreshes at most once every _t seconds. If the timer starts at Time.time 5, the first
		// refresh comes at 65 or later.
		if(Time.time-FRefresh_AdMob_Banner_Time<_t){
			return;
		}
		// The timer resets before the editor and ad-removal checks, so those calls also wait a
		// full interval.
		FRefresh_AdMob_Banner_Time = Time.time;
		
		if(Application.isEditor)return;
		if (THelper.Remove_AD_Flag) {
			if(FAdMob_Banner!=null&&FAdMob_Banner.IsOnScreen){
				FAdMob_Banner.Hide();
			}
		} else {
			AdMob_Banner.Refresh();
		}
	}
	//Show AdMob Banner
	public static void Show_AdMob_Banner()
	{
		// Hides a visible banner once ads are removed. Otherwise AdMob_Banner creates the banner
		// if needed and shows it.
		if(Application.isEditor)return;
		if (THelper.Remove_AD_Flag) {
			if(FAdMob_Banner!=null&&FAdMob_Banner.IsOnScreen){
				FAdMob_Banner.Hide();
			}
		} else {
			AdMob_Banner.Show();
		}
	}

	private static void OnBannerLoadedAction(GoogleMobileAdBanner banner )
	{
		// The handler detaches itself, so it shows the banner only after the first load.
		banner.OnLoadedAction -= OnBannerLoadedAction;
		
		banner.Show();
	}
	public static bool Is_AdMob_Banner_Show()
	{
		// A banner that was never created counts as not shown.
		if(FAdMob_Banner==null||!FAdMob_Banner.IsOnScreen)
		{
			return false;		
		}
		return true;
	}
	public static void Hide_AdMob_Banner()
	{
		if(!Is_AdMob_Banner_Show())
		{
			return;		
		}
		FAdMob_Banner.Hide();
	}
    #endregion
    
    public static Rect RectTransformToScreenSpace(RectTransform transform)
	{
		// The screen-space size includes the accumulated scale.
		var size = Vector2.Scale( transform.rect.size, transform.lossyScale );
		
		// Treats the world position as screen pixels and flips Y to a top-left origin. Pivot
		// (0.5,0.5), size 200x100, position (500,300) and a screen height of 1000 give x=400,
		// y=650.
		var rect = new Rect(transform.position.x, Screen.height-transform.position.y,size.x,size.y);
		
		rect.x -= (transform.pivot.x * size.x);
		
		rect.y -= ((1.0f - transform.pivot.y) * size.y);
		
		return rect;
	}

	//Html 色碼轉 Unity Color
	public static Color HtmlStringToColor(string _str){
		Color _color = Color.white;
		// The parse result is ignored, so whatever TryParseHtmlString writes into the out argument
		// is returned.
		ColorUtility.TryParseHtmlString (_str,out _color);
		return _color;
	}
}
