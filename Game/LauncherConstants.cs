/// <summary>
/// Holds the file names, directory fragments, server path parts and launch-screen messages shared
/// by the launcher and update code. Names without a leading slash are joined to a base directory
/// with Path.Combine, while entries starting with '/' are concatenated straight onto
/// persistentDataPath.
/// </summary>
class LauncherConstants
{
	public const string ANDROID_GAME_LISTFILE = "android_filelist.txt";
	public const string IOS_GAME_LISTFILE = "ios_filelist.txt";
	/// <summary>
	/// Launcher treats a missing persistent copy of this file as a first install and compares it
	/// with the packaged copy otherwise.
	/// </summary>
	public const string ENCRYPT_GAMESETTING_FILE = "gamesetting.enc";
	public const string UNENCRYPT_GAMESETTING_FILE = "gamesetting.txt";
    public const string ENCRYPT_USERINFO_FILE = "userinfo";
    public const string DB3_FILE = "GameLogicData.db3";
	public const string DB3_SIGN_FILE= "GameLogicData.sign";
	/// <summary>
	/// CheckSign compares this list's MD5 with GameSetting.UpdateList; first install deletes it
	/// together with the two update database files below.
	/// </summary>
	public const string UPDATELIST_FILE="HotFixList";
	public const string DB3_UPDATE_FILE="GameLogicDataUpdate.db3";
	public const string DB3_UPDATE_SIGN="GameLogicDataUpdate.sign";

	#region ServerPath
	public const string SERVER_VERSION_FILE="versionfile";
	public const string SERVER_UPDATELIST_FILE="updatelist";

	//Fix64 文件
	public	const	string	MATH_FIX64_SIN__FILE		=	"SinLut.txt";
	public	const	string	MATH_FIX64_TAN__FILE		=	"TanLut.txt";

	public const string SERVER_ANDROID_UPDATE_URL = "/android";
	public const string SERVER_IOS_UPDATE_URL = "/ios";

	//热更简单跳转表
	public	const	string	LUAFIXSET_FILE				=	"luafixsetting.txt";

	//资源热更
	public const string HOTFIX_DIR="/HotFix";
	public const string HOTFIX_GUI_DIR="/GUI/";
	public const string HOTFIX_GFX_DIR="/Gfx/";
	public const string HOTFIX_MODEL_DIR="/Model/";
	public const string HOTFIX_AUDIO_DIR="/Audio/";
	public const string HOTFIX_TEX_DIR="/Texture/";

	public const string HOTFIX_BASE_PREFIX="_base";
	public const string HOTFIX_GUI_PREFIX="GUI_";
	public const string HOTFIX_GFX_PREFIX="GFX_";
	public const string HOTFIX_MODEL_PREFIX="MODEL_";
	public const string HOTFIX_AUDIO_PREFIX="AUDIO_";
	public const string HOTFIX_TEX_PREFIX="TEX_";

	//代码热更
	public const string LUA_DIR = "/Lua/";

	#endregion

	#region MessageToDisplay
	public	const	string	LAUNCH_NEED_REINSTALL_URL			= "http://update.gamestudio.example/update/";
	/// <summary>
	/// Launch screen texts: LAUNCH_NO_NETWORK is shown by Launcher while offline,
	/// LAUNCH_FIRST_INSTALL and LAUNCH_CHECK_UPDATE by ProgressController.
	/// </summary>
	public const string LAUNCH_CHECK_UPDATE = "Sedang memeriksa update, mohon tunggu sebentar…";
	public const string LAUNCH_UPDATE_SUC = "Update versi baru berhasil!";
	public const string LAUNCH_NEED_REINSTALL = "Terdapat banyak perubahan dalam versi ini, silakan download ulang paket instalasi";
	public const string LAUNCH_NEED_REINSTALL2 = "Versi telah di update, silakan klik Ok untuk download ulang!";
	public const string LAUNCH_FIRST_INSTALL = "Loading pertama, silakan tunggu…";
	public const string LAUNCH_NO_NETWORK = "Internet terganggu, silakan periksa koneksi internet Anda!";
	public const string LAUNCH_NETWORK_RETRY = "Download gagal, sedang mencoba download ulang…";
	public const string LAUNCH_UPDATE_ERROR = "Update gagal, silakan coba ulang nanti!";

	/// <summary>
	/// ProgressController splits this on newlines and shows one randomly picked entry after an
	/// update check.
	/// </summary>
	public const string TIP = "";
	#endregion
}
