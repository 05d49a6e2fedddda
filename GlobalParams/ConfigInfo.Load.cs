/*
 * Loads the application's settings from an INI file into static fields, mostly on GlobalStatic, at
 * startup. It first seeds app-data copies of the main and backup INI files, taking the startup
 * directory first and the base directory second, copying only where the app-data target is still
 * missing. It then switches iniPath and backupIniPath to those copies. Each setting is read with
 * ReadConfig or ReadConfigOrNull, and many keys are given a default that is written back with
 * SaveSetUpIni or SaveSetUpIniNumber when blank or absent, so the file gains those keys. The path
 * switch must happen before any read, and LoadPartOne to LoadPartFour run partway through.
 */
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Text;
using M_Model;

namespace GlobalParams
{
	public partial class ConfigInfo
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void InitalParm()
		{
			// These startup-directory paths are only copy sources; iniPath and backupIniPath are
			// overwritten with the app-data paths further down.
			iniPath = (string)CombinePath(GetStartupDirectory(), LookupText(876));
			backupIniPath = (string)CombinePath(GetStartupDirectory(), LookupText(900));
			string baseIniPath = (string)CombinePath(GetBaseDirectory(), LookupText(876));
			string baseBackupIniPath = (string)CombinePath(GetBaseDirectory(), LookupText(900));
			string appDataIniPath = (string)CombinePath(GetAppDataWelbeno(), LookupText(876));
			string appDataBackupIniPath = (string)CombinePath(GetAppDataWelbeno(), LookupText(900));
			// Startup-directory files are copied first, so they win over base-directory files. Any
			// exception, such as a failed copy, is swallowed and loading continues with whatever
			// files exist.
			try
			{
				if (FileExists(iniPath) && !FileExists(appDataIniPath))
				{
					CopyFile(iniPath, appDataIniPath, true);
				}
				if (FileExists(backupIniPath) && !FileExists(appDataBackupIniPath))
				{
					CopyFile(backupIniPath, appDataBackupIniPath, true);
				}
			}
			catch
			{
			}
			// Fills only gaps the first pass left. For example, if the startup main file was
			// copied but the startup backup did not exist, the base backup is used here.
			try
			{
				if (FileExists(baseIniPath) && !FileExists(appDataIniPath))
				{
					CopyFile(baseIniPath, appDataIniPath, true);
				}
				if (FileExists(baseBackupIniPath) && !FileExists(appDataBackupIniPath))
				{
					CopyFile(baseBackupIniPath, appDataBackupIniPath, true);
				}
			}
			catch
			{
			}
			// From here on, every ReadConfig and SaveSetUpIni call targets the app-data copies.
			iniPath = appDataIniPath;
			backupIniPath = appDataBackupIniPath;
			// Reset after the path switch and before the first ReadConfig call below.
			setUpDocument = null;
			// Checked before any SaveSetUpIni call in this method writes a default.
			SetConfigMissing(!FileExists(iniPath));

			// The stored point is passed through ToScreenPoint. If that changes either coordinate,
			// the corrected point is written back as X, the separator text, then Y. For example,
			// stored (5000,300) mapped to (1800,300) rewrites the key and lastPosition becomes
			// (1800,300).
			lastPosition = ParsePoint(ReadConfig(LookupText(88)));
			Point screenPosition = ToScreenPoint(lastPosition);
			if (screenPosition.X != lastPosition.X || screenPosition.Y != lastPosition.Y)
			{
				SaveSetUpIni(LookupText(88), ConcatObjects(screenPosition.X, LookupText(82), screenPosition.Y));
				lastPosition = screenPosition;
			}
			// Same check-and-rewrite as the last position, applied to the start point.
			startPointValue = ParsePoint(ReadConfig(LookupText(58)));
			Point screenStartPoint = ToScreenPoint(startPointValue);
			if (screenStartPoint.X != startPointValue.X || screenStartPoint.Y != startPointValue.Y)
			{
				SaveSetUpIni(LookupText(58), ConcatObjects(screenStartPoint.X, LookupText(82), screenStartPoint.Y));
				startPointValue = screenStartPoint;
			}

			GlobalStatic._ProxyIP = (string)ReadConfig(LookupText(924));
			// 9600 is the fallback passed to ReadConfigInt for the proxy port.
			GlobalStatic._ProxyPort = ReadConfigInt(LookupText(942), 9600);
			// Flags read this way are true only when the value equals the LookupText(990) token. A
			// blank or absent value gives false.
			GlobalStatic._IsAutoLogin = TextEquals(ReadConfig(LookupText(964)), LookupText(990));
			GlobalStatic._IsRecordPWD = TextEquals(ReadConfig(LookupText(996)), LookupText(990));
			GlobalStatic._LoginInfo = (string)NormalizeText(ReadConfig(LookupText(1022)));

			// Blank values are replaced by the LookupText(1066) token in both memory and file, so
			// later parsing sees the same default that was written.
			string loginType = (string)ReadConfig(LookupText(1044));
			if (IsBlank(loginType))
			{
				loginType = (string)LookupText(1066);
				SaveSetUpIni(LookupText(1044), loginType);
			}
			GlobalStatic._LoginType = Exetension.ToIntGlobal(loginType, 0);

			string autoMoneyPage = (string)ReadConfig(LookupText(1072));
			// Here a blank value counts as enabled, so a missing key turns the feature on. Compare
			// the auto-receive flag below, where blank means false.
			GlobalStatic._ScanCodeAutoMoneyPage = IsBlank(autoMoneyPage) || TextEquals(autoMoneyPage, LookupText(990));

			string usbScanCode = (string)ReadConfig(LookupText(1118));
			GlobalStatic._EnableUsbScanCode = IsBlank(usbScanCode) || TextEquals(usbScanCode, LookupText(990));

			string autoReceive = (string)ReadConfig(LookupText(1156));
			GlobalStatic._ReceiveMoneyPageScanCodeAutoReceive = TextEquals(autoReceive, LookupText(990));

			// Only the file receives 50; the local stays blank, so the fallback 50 passed to
			// ToIntGlobal supplies the in-memory value. The written number and the fallback must
			// match to keep file and memory in sync.
			string scanCodeTimeOut = (string)ReadConfig(LookupText(1230));
			if (IsBlank(scanCodeTimeOut))
			{
				SaveSetUpIniNumber(LookupText(1230), 50);
			}
			GlobalStatic._ScanCodeTimeOut = Exetension.ToIntGlobal(scanCodeTimeOut, 50);

			string keyBoardDebug = (string)ReadConfig(LookupText(1264));
			if (IsBlank(keyBoardDebug))
			{
				keyBoardDebug = (string)LookupText(1066);
				SaveSetUpIni(LookupText(1264), LookupText(1066));
			}
			GlobalStatic._KeyBoardDebug = TextEquals(keyBoardDebug, LookupText(990));

			// Defaults to the enabled token, so a missing key enables payment.
			string payEnable = (string)ReadConfig(LookupText(1294));
			if (IsBlank(payEnable))
			{
				payEnable = (string)LookupText(990);
				SaveSetUpIni(LookupText(1294), LookupText(990));
			}
			GlobalStatic._isPayEnable = TextEquals(payEnable, LookupText(990));

			// These flags get no write-back, and a blank value leaves them false.
			GlobalStatic._EnableInspireScanCode = TextEquals(ReadConfig(LookupText(1320)), LookupText(990));
			GlobalStatic._EnabelSerialPortScanCode = TextEquals(ReadConfig(LookupText(1366)), LookupText(990));
			GlobalStatic._SerialPortScanCodeName = (string)ReadConfig(LookupText(1418));
			GlobalStatic._ScanCodeAutoPay = TextEquals(ReadConfig(LookupText(1466)), LookupText(990));

			// Each hotkey is read separately by its key. The map below is built after all of them
			// are assigned.
			GlobalStatic._KeysReceiveMoeny = (M_HotKey)ReadHotKey(LookupText(1500));
			GlobalStatic._KeysOrderDetail = (M_HotKey)ReadHotKey(LookupText(1536));
			GlobalStatic._KeyHideShowKeyBoard = (M_HotKey)ReadHotKey(LookupText(1570));
			GlobalStatic._KeyLockPort = (M_HotKey)ReadHotKey(LookupText(1612));
			GlobalStatic._KeyOpenTool = (M_HotKey)ReadHotKey(LookupText(1638));
			GlobalStatic._KeyNumberOne = (M_HotKey)ReadHotKey(LookupText(1664));
			GlobalStatic._KeyNumberTwo = (M_HotKey)ReadHotKey(LookupText(1692));
			GlobalStatic._KeyReFundPage = (M_HotKey)ReadHotKey(LookupText(1720));
			GlobalStatic._KeySumPage = (M_HotKey)ReadHotKey(LookupText(1750));
			GlobalStatic._KeyCloseForm = (M_HotKey)ReadHotKey(LookupText(1774));
			GlobalStatic._KeyReceiveMoeny = (M_HotKey)ReadHotKey(LookupText(1802));
			GlobalStatic._KeyOpenSet = (M_HotKey)ReadHotKey(LookupText(1836));
			GlobalStatic._KeyDetailPort = (M_HotKey)ReadHotKey(LookupText(1860));
			GlobalStatic._KeyJiaojieban = (M_HotKey)ReadHotKey(LookupText(1890));
			GlobalStatic._M_HotKey_Maps = GetM_HotKey_Maps();

			GlobalStatic._IsAutoRun = TextEquals(ReadConfig(LookupText(1920)), LookupText(990));

			// The file receives the number 1 while the local takes the enabled token, so a missing
			// key enables process protection.
			string protectProcess = (string)ReadConfig(LookupText(1942));
			if (IsBlank(protectProcess))
			{
				protectProcess = (string)LookupText(990);
				SaveSetUpIniNumber(LookupText(1942), 1);
			}
			GlobalStatic._IsProtectProcess = TextEquals(protectProcess, LookupText(990));

			GlobalStatic._IsXuanfuSizeType = Exetension.ToIntGlobal((string)ReadConfig(LookupText(1978)), 2);

			string voiceService = (string)ReadConfig(LookupText(2014));
			// A blank value enables the voice service. Otherwise the value is normalized before it
			// is compared with the enabled token.
			GlobalStatic._IsStartVoliceService = IsBlank(voiceService) || TextEquals(NormalizeText(voiceService), LookupText(990));

			string soundType = (string)ReadConfig(LookupText(2058));
			if (IsBlank(soundType))
			{
				soundType = (string)LookupText(1066);
				SaveSetUpIni(LookupText(2058), soundType);
			}
			GlobalStatic._SoundType = Exetension.ToIntGlobal(soundType, 0);

			string soundSpeed = (string)ReadConfig(LookupText(2080));
			if (IsBlank(soundSpeed))
			{
				soundSpeed = (string)LookupText(1066);
				SaveSetUpIni(LookupText(2080), soundSpeed);
			}
			// Clamped to [-4, 4] after parsing; the clamped value is not written back. For
			// example, a stored "7" gives 4 in memory while the file keeps 7, and "-9" gives -4.
			GlobalStatic._SoundSpeed = Exetension.ToIntGlobal(soundSpeed, 0);
			if (GlobalStatic._SoundSpeed < -4)
			{
				GlobalStatic._SoundSpeed = -4;
			}
			if (GlobalStatic._SoundSpeed > 4)
			{
				GlobalStatic._SoundSpeed = 4;
			}

			// The three channel sound settings are kept as integers with fallback 1. Their IoT
			// counterparts further down are booleans.
			string soundAlipay = (string)ReadConfig(LookupText(2104));
			if (IsBlank(soundAlipay))
			{
				soundAlipay = (string)LookupText(990);
				SaveSetUpIni(LookupText(2104), soundAlipay);
			}
			GlobalStatic._SoundAlipay = Exetension.ToIntGlobal(soundAlipay, 1);

			string soundWX = (string)ReadConfig(LookupText(2130));
			if (IsBlank(soundWX))
			{
				soundWX = (string)LookupText(990);
				SaveSetUpIni(LookupText(2130), soundWX);
			}
			GlobalStatic._SoundWX = Exetension.ToIntGlobal(soundWX, 1);

			string soundYunShanFu = (string)ReadConfig(LookupText(2148));
			if (IsBlank(soundYunShanFu))
			{
				soundYunShanFu = (string)LookupText(990);
				SaveSetUpIni(LookupText(2148), soundYunShanFu);
			}
			GlobalStatic._SoundYunShanFu = Exetension.ToIntGlobal(soundYunShanFu, 1);

			string autoClose = (string)ReadConfig(LookupText(2180));
			// Blank means enabled; otherwise the normalized value must match the enabled token.
			GlobalStatic._ReceiveSuccessAutoClose = IsBlank(autoClose) || TextEquals(NormalizeText(autoClose), LookupText(990));

			// The fallback passed to ObjectToDecimal is 1.
			GlobalStatic._CloseFormAutoTime = Exetension.ObjectToDecimal(ReadConfig(LookupText(2230)), new decimal(1));
			// The parsed integer is cast to the enum without any range check.
			GlobalStatic._printerType = (M_PrinterType)ToInt(ReadConfig(LookupText(2268)));
			GlobalStatic._LPTNumber = (string)ReadConfig(LookupText(2294));
			GlobalStatic._PrinterPort = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2316)), 0);
			GlobalStatic._PrinterIP = (string)ReadConfig(LookupText(2342));
			GlobalStatic._PayPrintEnable = TextEquals(ReadConfig(LookupText(2364)), LookupText(990));
			GlobalStatic._PayPrinterTime = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2396)), 1);
			GlobalStatic._RefundPrinterEnable = TextEquals(ReadConfig(LookupText(2428)), LookupText(990));
			GlobalStatic._RefundPrinterTime = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2470)), 1);

			// The file gets numeric 0 and the local gets the LookupText(1066) token before the
			// enum cast.
			string moneyRec = (string)ReadConfig(LookupText(2508));
			if (IsBlank(moneyRec))
			{
				SaveSetUpIniNumber(LookupText(2508), 0);
				moneyRec = (string)LookupText(1066);
			}
			GlobalStatic._CurrentMoneyRec = (M_RecoginzeMoneyType)ToInt(moneyRec);

			// The OCR region defaults to 0 for each coordinate and size.
			GlobalStatic._OCRX = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2542)), 0);
			GlobalStatic._OCRY = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2554)), 0);
			GlobalStatic._OCRWidth = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2566)), 0);
			GlobalStatic._OCRHeight = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2586)), 0);

			// As with the scan-code timeout, 1000 is written to the file and also passed as the
			// parse fallback.
			string ocrMillSecond = (string)ReadConfig(LookupText(2608));
			if (IsBlank(ocrMillSecond))
			{
				SaveSetUpIniNumber(LookupText(2608), 1000);
			}
			GlobalStatic._OCRMillSecond = Exetension.ToIntGlobal(ocrMillSecond, 1000);

			GlobalStatic._OCRWindowClassInfo = (string)ReadConfig(LookupText(2638));
			GlobalStatic._FormclassName = (string)ReadConfig(LookupText(2678));
			GlobalStatic._FormLoaction = (string)ReadConfig(LookupText(2708));
			GlobalStatic._FormText = (string)ReadConfig(LookupText(2736));
			GlobalStatic._FormCindex = (string)ReadConfig(LookupText(2756));

			// Writes 20 to the file and sets the local to the LookupText(2812) token, then parses
			// with fallback 20. The same pattern is used for the vertical range below.
			string errorRange = (string)ReadConfig(LookupText(2780));
			if (IsBlank(errorRange))
			{
				SaveSetUpIniNumber(LookupText(2780), 20);
				errorRange = (string)LookupText(2812);
			}
			GlobalStatic._FormErrorRange = Exetension.ToIntGlobal(errorRange, 20);

			string errorRangeVertical = (string)ReadConfig(LookupText(2820));
			if (IsBlank(errorRangeVertical))
			{
				SaveSetUpIniNumber(LookupText(2820), 20);
				errorRangeVertical = (string)LookupText(2812);
			}
			GlobalStatic._FormErrorRangeVertical = Exetension.ToIntGlobal(errorRangeVertical, 20);

			GlobalStatic._FormWindowDisplay = (string)ReadConfig(LookupText(2868));
			GlobalStatic._FormTimeRead = Exetension.ToIntGlobal((string)ReadConfig(LookupText(2906)), 100);

			// Writes 1 and relies on the parse fallback 1, because the local stays blank.
			string reginzeMoneyExt = (string)ReadConfig(LookupText(2934));
			if (IsBlank(reginzeMoneyExt))
			{
				SaveSetUpIniNumber(LookupText(2934), 1);
			}
			GlobalStatic._FormReginzeMoneyExt = Exetension.ToIntGlobal(reginzeMoneyExt, 1);

			GlobalStatic._VirtualPortNameIn = (string)ReadConfig(LookupText(2976));
			// Blank baud rates write 9600 and fall back to 9600 when parsed.
			string baurateIn = (string)ReadConfig(LookupText(3014));
			if (IsBlank(baurateIn))
			{
				SaveSetUpIniNumber(LookupText(3014), 9600);
			}
			GlobalStatic._VirtualPortBaurateIn = Exetension.ToIntGlobal(baurateIn, 9600);

			GlobalStatic._VirtualPortNameOut = (string)ReadConfig(LookupText(3058));
			string baurateOut = (string)ReadConfig(LookupText(3098));
			if (IsBlank(baurateOut))
			{
				SaveSetUpIniNumber(LookupText(3098), 9600);
			}
			GlobalStatic._VirtualPortBaurateOut = Exetension.ToIntGlobal(baurateOut, 9600);

			GlobalStatic._LedSerialPortMoney = (string)ReadConfig(LookupText(3144));
			// When the key is blank, the current static value is kept and written to the file;
			// otherwise the file value replaces it. The static therefore needs its value before
			// this method runs.
			string monitorRegex = (string)ReadConfig(LookupText(3184));
			if (IsBlank(monitorRegex))
			{
				monitorRegex = GlobalStatic._SerailMoitorSRegex;
				SaveSetUpIni(LookupText(3184), monitorRegex);
			}
			GlobalStatic._SerailMoitorSRegex = monitorRegex;

			// When blank, the current static timeout is written and re-parsed; for example a
			// static 30 round-trips to 30. The fallback 20 applies only when the stored text does
			// not parse.
			string ledTimeOut = (string)ReadConfig(LookupText(3224));
			if (IsBlank(ledTimeOut))
			{
				ledTimeOut = GlobalStatic._LedSerialPortTimeOut.ToString();
				SaveSetUpIniNumber(LookupText(3224), GlobalStatic._LedSerialPortTimeOut);
			}
			GlobalStatic._LedSerialPortTimeOut = Exetension.ToIntGlobal(ledTimeOut, 20);

			string ledMoneyCommand = (string)ReadConfig(LookupText(3268));
			// A blank value is written as the LookupText(1066) token and the flag is set to false
			// directly.
			if (IsBlank(ledMoneyCommand))
			{
				SaveSetUpIni(LookupText(3268), LookupText(1066));
				GlobalStatic._LedReginizeMoneyCommand = false;
			}
			else
			{
				GlobalStatic._LedReginizeMoneyCommand = TextEquals(ledMoneyCommand, LookupText(990));
			}

			GlobalStatic._IsPayWayBill = TextEquals(ReadConfig(LookupText(3318)), LookupText(990));
			// The clear-table lookups take LookupText values directly rather than values read
			// through ReadConfig.
			GlobalStatic._ClearTablesTongyong = GetClearTable((string)LookupText(3346));
			GlobalStatic._ClearTableYunshanfu = GetClearTable((string)LookupText(3386));
			GlobalStatic._ClearTableWeChat = GetClearTable((string)LookupText(3428));
			GlobalStatic._ClearTableZhifubao = GetClearTable((string)LookupText(3464));
			GlobalStatic._ReceiveMoenyVisable = TextEquals(ReadConfig(LookupText(3504)), LookupText(990));
			GlobalStatic._RegisterCode = (string)ReadConfig(LookupText(3546));
			GlobalStatic._Paid_sendkey_timeout = Exetension.ToIntGlobal((string)ReadConfig(LookupText(3574)), 100);
			GlobalStatic._KeyBoardScanJiaqiangRegex = (string)ReadConfig(LookupText(3618));
			GlobalStatic._KeyBoardType = (M_KeyBoardType)Exetension.ToIntGlobal((string)ReadConfig(LookupText(3672)), 1);

			// ReadConfigOrNull returns null when the key is absent, so only a missing key is
			// created. A key that exists with an empty value is left alone.
			if (ReadConfigOrNull(LookupText(3700)) == null)
			{
				SaveSetUpIni(LookupText(3700), "");
			}
			// The field is set to empty whatever the file holds for that key.
			GlobalStatic._IgnoreVersion = "";

			GlobalStatic._FormControlRectangleNew = ParseRectangle(ReadConfig(LookupText(3730)));
			GlobalStatic._FormControlClassNameNew = (string)ReadConfig(LookupText(3780));
			GlobalStatic._FormControlPatrentRectangleNew = ParseRectangle(ReadConfig(LookupText(3830)));
			GlobalStatic._FormControlParentClassNameNew = (string)ReadConfig(LookupText(3894));
			GlobalStatic._FormControlParentTextNew = (string)ReadConfig(LookupText(3956));
			GlobalStatic._FormControlPosionNew = ParsePoint(ReadConfig(LookupText(4008)));

			// The four partial loaders run here, after the fields above and before the printer
			// encoding.
			LoadPartOne();
			LoadPartTwo();
			LoadPartThree();
			LoadPartFour();

			// The default encoding is assigned before the try, so a name that makes GetEncoding
			// throw leaves that default in place.
			GlobalStatic._PrinterEncodeing = (Encoding)GetEncoding(LookupText(4052));
			try
			{
				string encodingName = (string)ReadConfig(LookupText(4070));
				// A blank name writes the default encoding name back and keeps the default
				// encoding.
				if (IsBlank(encodingName))
				{
					SaveSetUpIni(LookupText(4070), LookupText(4052));
				}
				else
				{
					GlobalStatic._PrinterEncodeing = (Encoding)GetEncoding(encodingName);
				}
			}
			catch
			{
			}

			// Both the return-code regex and the URL host keep their current static value when the
			// key is blank, and that value is written to the file. A non-blank value overrides it.
			string codeReturnRegex = (string)ReadConfig(LookupText(4106));
			if (IsBlank(codeReturnRegex))
			{
				SaveSetUpIni(LookupText(4106), GlobalStatic._CodeReturnRegex);
			}
			else
			{
				GlobalStatic._CodeReturnRegex = codeReturnRegex;
			}

			string urlHost = (string)ReadConfig(LookupText(4140));
			if (IsBlank(urlHost))
			{
				SaveSetUpIni(LookupText(4140), GlobalStatic._URLHost);
			}
			else
			{
				GlobalStatic._URLHost = urlHost;
			}

			string updateNext = (string)ReadConfig(LookupText(4158));
			// True unless the value equals the LookupText(1066) token; a blank value gives true.
			GlobalStatic._IsUpdateNext = IsBlank(updateNext) || !TextEquals(updateNext, LookupText(1066));

			GlobalStatic._LastLoginRoleName = (string)ReadConfig(LookupText(4186));
			GlobalStatic._LastLoginRoleID = (string)ReadConfig(LookupText(4224));
			GlobalStatic._LastLoginShopNo = (string)ReadConfig(LookupText(4258));
			GlobalStatic._LastLoginShopName = (string)ReadConfig(LookupText(4292));
			GlobalStatic._TransPrinterEnable = Exetension.ToIntGlobal((string)ReadConfig(LookupText(4330)), 0);
			GlobalStatic._TransPrinterIPOrCom = (string)ReadConfig(LookupText(4370));
			GlobalStatic._TransBaurateOrPort = Exetension.ToIntGlobal((string)ReadConfig(LookupText(4412)), 9600);

			string ocrDisturb = (string)ReadConfig(LookupText(4452));
			// The file receives default(DisturbImage).ToString(), but ParseDisturbImage still
			// receives the blank local.
			if (IsBlank(ocrDisturb))
			{
				SaveSetUpIni(LookupText(4452), default(DisturbImage).ToString());
			}
			GlobalStatic._ImageOCRDisturb = ParseDisturbImage(ocrDisturb);

			string moneyColor = (string)ReadConfigOrNull(LookupText(4486));
			// When the key is absent an empty value is written, but moneyColor stays null and
			// ToColor receives null.
			if (moneyColor == null)
			{
				SaveSetUpIni(LookupText(4486), "");
			}
			GlobalStatic._ColorMoney_OCR = Exetension.ToColor(moneyColor);

			// Defaults to the enabled token, so a missing key turns this option on.
			string chengyi6 = (string)ReadConfig(LookupText(4518));
			if (IsBlank(chengyi6))
			{
				chengyi6 = (string)LookupText(990);
				SaveSetUpIni(LookupText(4518), chengyi6);
			}
			GlobalStatic._IsChengyi6 = TextEquals(chengyi6, LookupText(990));

			// The option setters below receive a boolean from comparing the value with the enabled
			// token. A blank value is first replaced by the LookupText(1066) token and written
			// back.
			string optionD = (string)ReadConfig(LookupText(4542));
			if (IsBlank(optionD))
			{
				optionD = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4542), optionD);
			}
			SetOptionD(TextEquals(optionD, LookupText(990)));

			string optionC = (string)ReadConfig(LookupText(4568));
			if (IsBlank(optionC))
			{
				optionC = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4568), optionC);
			}
			SetOptionC(TextEquals(optionC, LookupText(990)));

			string scanCodeAtPayment = (string)ReadConfig(LookupText(4600));
			if (IsBlank(scanCodeAtPayment))
			{
				scanCodeAtPayment = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4600), scanCodeAtPayment);
			}
			GlobalStatic._USBScanCodeAtPayment = TextEquals(scanCodeAtPayment, LookupText(990));

			// An absent key is created empty, and ApplyPathSetting then receives the empty string.
			string pathSetting = (string)ReadConfigOrNull(LookupText(4644));
			if (pathSetting == null)
			{
				pathSetting = "";
				SaveSetUpIni(LookupText(4644), pathSetting);
			}
			ApplyPathSetting(pathSetting);

			string delayedStartUp = (string)ReadConfig(LookupText(4686));
			if (IsBlank(delayedStartUp))
			{
				delayedStartUp = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4686), delayedStartUp);
			}
			GlobalStatic._DelayedStartUP = TextEquals(delayedStartUp, LookupText(990));
			GlobalStatic._DelayedStartName = (string)ReadConfig(LookupText(4718));

			string delayedStartTime = (string)ReadConfig(LookupText(4754));
			// The value is also reset when MatchesText accepts it against LookupText(4790). In
			// that case it becomes the LookupText(4796) token, is written back, and is then parsed
			// with fallback 2.
			if (IsBlank(delayedStartTime) || MatchesText(delayedStartTime, LookupText(4790)))
			{
				delayedStartTime = (string)LookupText(4796);
				SaveSetUpIni(LookupText(4754), delayedStartTime);
			}
			GlobalStatic._DelayedStartTime = Exetension.ToIntGlobal(delayedStartTime, 2);

			// Only an absent key is defaulted. The value is normalized before it reaches the
			// setter.
			string textOptionB = (string)ReadConfigOrNull(LookupText(4802));
			if (textOptionB == null)
			{
				textOptionB = "";
				SaveSetUpIni(LookupText(4802), textOptionB);
			}
			SetTextOptionB(NormalizeText(textOptionB));

			string optionA = (string)ReadConfig(LookupText(4842));
			if (IsBlank(optionA))
			{
				optionA = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4842), optionA);
			}
			SetOptionA(TextEquals(optionA, LookupText(990)));

			string interval = (string)ReadConfig(LookupText(4882));
			if (IsBlank(interval))
			{
				interval = (string)LookupText(4928);
				SaveSetUpIni(LookupText(4882), interval);
			}
			// The value is parsed with fallback 10000 and then held to a minimum of 5000, with no
			// upper bound; the raised value is not written back. For example, "3000" gives 5000.
			SetInterval(Exetension.ToIntGlobal(interval, 10000));
			if (GetInterval() < 5000)
			{
				SetInterval(5000);
			}

			string savePicture = (string)ReadConfig(LookupText(4942));
			if (IsBlank(savePicture))
			{
				savePicture = (string)LookupText(1066);
				SaveSetUpIni(LookupText(4942), LookupText(1066));
			}
			GlobalStatic._IsSavePicture = TextEquals(savePicture, LookupText(990));

			// An absent key becomes an empty path. The two flags below default to enabled only
			// when their key is missing; a present but empty value gives false.
			string focusSoftPath = (string)ReadConfigOrNull(LookupText(4972));
			if (focusSoftPath == null)
			{
				focusSoftPath = "";
				SaveSetUpIni(LookupText(4972), focusSoftPath);
			}
			GlobalStatic._FocusSoftPath = focusSoftPath;

			string noFocusMode = (string)ReadConfigOrNull(LookupText(5002));
			if (noFocusMode == null)
			{
				noFocusMode = (string)LookupText(990);
				SaveSetUpIni(LookupText(5002), noFocusMode);
			}
			GlobalStatic._IsNoFocusMode = TextEquals(noFocusMode, LookupText(990));

			string focusPosionClose = (string)ReadConfigOrNull(LookupText(5032));
			if (focusPosionClose == null)
			{
				focusPosionClose = (string)LookupText(990);
				SaveSetUpIni(LookupText(5032), focusPosionClose);
			}
			GlobalStatic._FocusPosionClose = TextEquals(focusPosionClose, LookupText(990));

			string logUrlAddress = (string)ReadConfig(LookupText(5068));
			if (IsBlank(logUrlAddress))
			{
				logUrlAddress = (string)LookupText(1066);
				SaveSetUpIni(LookupText(5068), logUrlAddress);
			}
			GlobalStatic._LogUrlAddress = TextEquals(logUrlAddress, LookupText(990));

			string printerWidth = (string)ReadConfig(LookupText(5098));
			if (IsBlank(printerWidth))
			{
				printerWidth = (string)LookupText(5126);
				SaveSetUpIni(LookupText(5098), printerWidth);
			}
			// Parsed with ToInt rather than ToIntGlobal. A blank value is first replaced by the
			// LookupText(5126) token and written back.
			GlobalStatic._PrinterWidth = ToInt(printerWidth);

			string manuallyEnterPayCode = (string)ReadConfig(LookupText(5134));
			if (IsBlank(manuallyEnterPayCode))
			{
				manuallyEnterPayCode = (string)LookupText(990);
				SaveSetUpIni(LookupText(5134), manuallyEnterPayCode);
			}
			GlobalStatic._ManuallyEnterPayCode = TextEquals(manuallyEnterPayCode, LookupText(990));

			GlobalStatic._LocationPosFilePath = (string)ReadConfig(LookupText(5178));
			GlobalStatic._LocationDebug = TextEquals(ReadConfig(LookupText(5220)), LookupText(990));
			GlobalStatic._LocationLeft = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5250)), 0);
			GlobalStatic._LocationTop = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5278)), 0);
			GlobalStatic._LocationRight = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5304)), 0);
			GlobalStatic._LocationBottom = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5334)), 0);

			// Values above 5 are reset to 0, while negative values pass through. For example, 7 is
			// stored as "0" and -1 as "-1".
			int locationType = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5366)), 0);
			if (locationType > 5)
			{
				locationType = 0;
			}
			GlobalStatic._LocationType = locationType.ToString();

			string logMoneyWindowKeys = (string)ReadConfig(LookupText(5394));
			if (IsBlank(logMoneyWindowKeys))
			{
				logMoneyWindowKeys = (string)LookupText(1066);
				SaveSetUpIni(LookupText(5394), logMoneyWindowKeys);
			}
			GlobalStatic._LogMoneyWindowKeys = TextEquals(logMoneyWindowKeys, LookupText(990));

			string saveJietu = (string)ReadConfig(LookupText(5434));
			if (IsBlank(saveJietu))
			{
				saveJietu = (string)LookupText(990);
				SaveSetUpIni(LookupText(5434), saveJietu);
			}
			GlobalStatic._isSaveJietu = TextEquals(saveJietu, LookupText(990));

			// An absent key is created empty and the empty string is stored.
			string catchKeys = (string)ReadConfigOrNull(LookupText(5460));
			if (catchKeys == null)
			{
				catchKeys = "";
				SaveSetUpIni(LookupText(5460), catchKeys);
			}
			GlobalStatic._catchKeys = catchKeys;

			string reciveScanCode = (string)ReadConfig(LookupText(5482));
			if (IsBlank(reciveScanCode))
			{
				reciveScanCode = (string)LookupText(1066);
				SaveSetUpIni(LookupText(5482), reciveScanCode);
			}
			GlobalStatic._enableReciveScanCode = TextEquals(reciveScanCode, LookupText(990));
			// The key map is read after the enable flag is set.
			GlobalStatic._ReciveScanCodeKeyMap = (M_ScanCodeKey_Map)ReadScanCodeKeyMap();

			// The IoT voice settings use defaults in memory only and never write them back, unlike
			// the non-IoT settings above. A blank value enables the service.
			string iotVoiceService = (string)ReadConfig(LookupText(5526));
			if (IsBlank(iotVoiceService))
			{
				iotVoiceService = (string)LookupText(990);
			}
			GlobalStatic._IotIsStartVoliceService = TextEquals(iotVoiceService, LookupText(990));

			string iotSoundType = (string)ReadConfig(LookupText(5576));
			if (IsBlank(iotSoundType))
			{
				iotSoundType = (string)LookupText(1066);
			}
			GlobalStatic._IotSoundType = Exetension.ToIntGlobal(iotSoundType, 0);

			string iotSoundSpeed = (string)ReadConfig(LookupText(5604));
			if (IsBlank(iotSoundSpeed))
			{
				iotSoundSpeed = (string)LookupText(1066);
			}
			// Clamped to [-4, 4] in the same way as the non-IoT speed.
			GlobalStatic._IotSoundSpeed = Exetension.ToIntGlobal(iotSoundSpeed, 0);
			if (GlobalStatic._IotSoundSpeed < -4)
			{
				GlobalStatic._IotSoundSpeed = -4;
			}
			if (GlobalStatic._IotSoundSpeed > 4)
			{
				GlobalStatic._IotSoundSpeed = 4;
			}

			// Unlike the non-IoT channel settings, these are booleans, and a blank value enables
			// them.
			string iotSoundAlipay = (string)ReadConfig(LookupText(5634));
			if (IsBlank(iotSoundAlipay))
			{
				iotSoundAlipay = (string)LookupText(990);
			}
			GlobalStatic._IotSoundAlipay = TextEquals(iotSoundAlipay, LookupText(990));

			string iotSoundWX = (string)ReadConfig(LookupText(5666));
			if (IsBlank(iotSoundWX))
			{
				iotSoundWX = (string)LookupText(990);
			}
			GlobalStatic._IotSoundWX = TextEquals(iotSoundWX, LookupText(990));

			string iotSoundYunShanFu = (string)ReadConfig(LookupText(5690));
			if (IsBlank(iotSoundYunShanFu))
			{
				iotSoundYunShanFu = (string)LookupText(990);
			}
			GlobalStatic._IotSoundYunShanFu = TextEquals(iotSoundYunShanFu, LookupText(990));

			// The print flags need the enabled token; the print counts fall back to 1.
			GlobalStatic._IotPayPrintEnable = TextEquals(ReadConfig(LookupText(5728)), LookupText(990));
			GlobalStatic._IotPayPrintCount = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5766)), 1);
			GlobalStatic._IotRefundPrinterEnable = TextEquals(ReadConfig(LookupText(5802)), LookupText(990));
			GlobalStatic._IotRefundPrintCount = Exetension.ToIntGlobal((string)ReadConfig(LookupText(5850)), 1);
		}
	}
}
