/*
 * Holds every setting of one crawl project together with its defaults, plus four crawl-state lists
 * that are only ever filled from a project file. The constructor seeds each word list with a
 * leading "st" entry. It fills the binary-extension, phone-prefix and fax-prefix lists and works
 * out the install folder. InitProjectData puts the settings back to defaults on an existing
 * object. saveProject writes one line per setting in a fixed order and closes the block with a
 * line of '#' characters. loadProject reads the settings back purely by line position, then reads
 * later separator-delimited sections into the crawl-state lists, so both methods must always keep
 * the same line order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace brilaTro

{
	/// <summary> ProjectData : project setup data of the crawl and extract event:
	/// URLs, pageDownload originalSource and internal site links within the site 
	///</summary> 
	public class ProjectData
	{
		/// <summary>
		/// Filled only by loadProject, from the sections that follow the settings block. Sections
		/// 2, 3, 4 and 5 give one entry per line to curProjLinks, ls_visitedUrls, ls_primeUrls and
		/// ls_robotExcludes. saveProject never writes them and InitProjectData never clears them.
		/// </summary>
		public List<string> curProjLinks= new List<string>();
		public List<string> ls_visitedUrls = new List<string>();
		public List<string> ls_primeUrls= new List<string>();
		public List<string> ls_robotExcludes = new List<string>();
		/// <summary>
		/// Stays -1 until loadProject reads the number after ":=" on the first line of section 1.
		/// </summary>
		public int          ls_finishedDepth = -1;
		/// <summary>
		/// Set by loadProject to the whole second line of section 1, with no splitting;
		/// InitProjectData empties it.
		/// </summary>
		public string       ls_primeUrl = "";

    /// <summary>
    /// Also serves as the path that saveProject writes and loadProject reads, so a bare name
    /// resolves against the current working directory.
    /// </summary>
    public string projectName = "untitled";
    /// <summary>
    /// Written by its member name and turned back into a value by getSourceType.
    /// </summary>
    public enum sourceType {searchEngine,URL,URLList};
    public sourceType _sourceType = sourceType.URL;
    
    /// <summary>
    /// Every word list starts with a leading "st" entry. saveProject writes it as the first
    /// comma-separated item and loadProject skips item 0, so the entry is not added twice.
    /// </summary>
    public List<string> searchEngines = new List<string>();
    public List<string> keyWords = new List<string>();
    public List<string> urlList = new List<string>();

    public bool followOffsiteLinks = false;
    public bool crawlModeAuto = true;
    
    
    public  bool  retreiveByDepth = true;
	public  bool  stayInFullURL = true; 
    public  int   retreivalDepth = 2;
    public 	bool  crawlBaseURL = true; //if crawModeAuto
     	
    public  int   exactNumPages = 1;
    public  bool  stopOnDataImmediete = true;
    
    public  List<string> urlInWords = new List<string>();
    public  List<string> urlOutWords = new List<string>();
    
    /// <summary>
    /// Saved with the current culture's date format and parsed with Convert.ToDateTime, so the file
    /// must be loaded under a culture that reads that format.
    /// </summary>
    public  DateTime lastPageMod = new DateTime(2004,1,1);
    public  bool  hasValidRootDomain = true;
    public  bool  pageFilterTextConditionOr=true;
    public  List<string> pageMustWords = new List<string>();
    public  List<string> faxMustWords = new List<string>();
    public  List<string> phoneMustWords = new List<string>();
    public  List<string> avoidSiteWords = new List<string>();
    
    /// <summary>
    /// Saved and loaded as settings line indexes 22, 23 and 24, in this order.
    /// </summary>
    public  bool  noDuplicateDomains = false, noDuplicateUrlDomains = false, emailToMatchUrlDomain = false;
    public  List<string> noInDomainWords = new List<string>();
    public  List<string> pageTitleWords = new List<string>();
    public  List<string> noParseExtensions = new List<string>();
     
     
    /// <summary>
    /// The constructor adds the prefix words after the leading entry; InitProjectData leaves only
    /// the leading entry.
    /// </summary>
    public List<string> 

    acceptableFaxPrefixes = new List<string>(), 
    acceptablePhonePrefixes = new List<string>();
        
     public  int phoneFaxLength = 10;
     public  int maxPagesPerSite=30;
     public  int maxDataRecords = 5000;
     
     public  bool keyWordPhrases = true;
     public  bool noDataFromSearchEngine = true;
     
     public  int maxTitleLen = 128;  
     public  int maxDescriptionLen=512;   
     public  int maxKeyWordsCharLen=30;   
     public  int maxBodyLen=100000;
     
     /// <summary>
     /// Although private, it is still saved and loaded as settings line index 39, and
     /// InitProjectData resets it.
     /// </summary>
     private  bool pageSizeInKB=true;  
     
    public  string dateFormat="st";     
    
    public  int maxSleepTime=1000, maxCrawlTime = 2;

	/// <summary>
	/// Sent as the user-agent text and saved verbatim; it has no ":=" or comma, so it reads back
	/// whole.
	/// </summary>
	public  string actAsAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; )";
	/// <summary>
	/// Empty here, but InitProjectData sets both to "st".
	/// </summary>
	public  string userName = "", userPwd="";
	
	public  bool  noProxy= true;
	public  string  userNameProxy = "", userPwdProxy="";
    /// <summary>
    /// The port is kept as text and loaded with no numeric check.
    /// </summary>
    public  string  AddressProxy = "", PortProxy = "80";
    
    /// <summary>
    /// Defaults to the current user's Personal (Documents) folder.
    /// </summary>
    public string dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
    /// <summary>
    /// Null until the constructor builds it from the assembly location.
    /// </summary>
    public string insTallFolder ;
public    string startUrl = "http://www.google.com/";

	//MultiThread part  
	public 	bool  		retreiveByDepthOff = false;
	public 	bool  		stayInFullURLOff = true; 
    public  int   		retreivalDepthOff = 2;
    public  int   		exactNumPagesOff = 2;
    public 	bool  		offsitePageOnce = true; 
    /// <summary>
    /// Loaded with Convert.ToInt32 and no range check, so any integer in the file is accepted.
    /// </summary>
    public  int   		numThreads = 5;
    
    /// <summary>
    /// validDomains holds only its leading entry. The constructor also appends the binary file
    /// extensions to avoidBinFile.
    /// </summary>
    public  List<string> validDomains = new List<string>();
    public  List<string> avoidBinFile = new List<string>();
    
    public bool	useBasicAuth = false;

	//Context Information

	public bool	ContextEqualOn = false;
	/// <summary>
	/// Three context groups (Equal, St, Co) each have an on flag and inner, left and right text;
	/// they are saved in that order as line indexes 63 to 74.
	/// </summary>
	public string ContextInner = "";
	public string ContextLeft = "";
	public string ContextRight = "";
	/// <summary>
	/// Only the St group is on by default, and here its inner text is the single word "contact".
	/// </summary>
	public bool	ContextStartOn = true;
	public string ContextInnerSt = "contact";
	public string ContextLeftSt = "";
	public string ContextRightSt = "";
	public bool	ContextContainsOn = false;
	public string ContextInnerCo = "";
	public string ContextLeftCo = "";
	public string ContextRightCo = "";

	//Operation Mode
	public bool	opModeNative = true;
	/// <summary>
	/// The four mode flags plus selectedFunction are saved as line indexes 75 to 79.
	/// </summary>
	public bool	opModeStructured = false;
	public bool	opModeSemiStructured = false;
	public bool	opModeUnStructured = false;
	public int	selectedFunction = 0;

	/// <summary>
	/// These extraction-choice flags are the last settings written, at line indexes 87 to 93.
	/// </summary>
	public bool	_chkUrl = true;
	public bool	_chkEmail = true;
	public bool	_chkMeta = false;
	public bool	_chkFaxes = true;
	public bool	_chkPhones = true;
	public bool	_chkAddress = true;
	public bool	_chkPageText = false;

	/// <summary>
	/// Saved and loaded at index 80 but never reset by InitProjectData.
	/// </summary>
	public int	numPagesSelected = 0;

	//01-11-07
	public bool	followRobotsProtocol = true;
	/// <summary>
	/// Saved at index 82; the two lists below follow at indexes 83 and 84.
	/// </summary>
	public bool preferredWords = false;
	public List<string> exceptMailServices = new List<string>();
	public List<string> preferredWordsList = new List<string>();

	// 11/17/07
	
	public List<string>noInAddressWords = new List<string>(), AddressMustWords = new List<string>();
	//
	/// <summary> ProjectData constructor
    ///</summary> 
    public  ProjectData()
    {
    	// Each list gets its leading "st" entry before any real entries, so the first real value
    	// sits at index 1, the same position loadProject starts from.
    	searchEngines.Add("st");
    	keyWords.Add("st");
    	urlList.Add("st");
    	
    	urlInWords.Add("st");
    	urlOutWords.Add("st");
    	
    	pageMustWords.Add("st"); 
    	faxMustWords.Add("st"); 
    	phoneMustWords.Add("st");
    	avoidSiteWords.Add("st");
    	noInDomainWords.Add("st");
    	pageTitleWords.Add("st");
    	noParseExtensions.Add("st");
    	acceptableFaxPrefixes.Add("st");
    	acceptablePhonePrefixes.Add("st");
    	
    	validDomains.Add("st");
		avoidBinFile.Add("st");

		// The same comma separator is used for all three built-in word lists below.
		char[] seps = {','};
		//comma separated strings
		string fileExtAvoid = "zip,exe,swf,pdf,gif,jpg,jpeg,png,bmp,tiff,tif,xbm,mpg,avi,ani,mpeg,mov,wav,riff,mp3,mid,mp2,arc,gz,z,arj,lha,bh,tar,jar,cab,rar,tar,ace,class,cla,js,css,ico,rmi,doc";
		// RemoveEmptyEntries drops blanks from doubled commas. Repeated words are kept, so "tar"
		// becomes two entries.
		string[] ls = fileExtAvoid.Split(seps,StringSplitOptions.RemoveEmptyEntries);
		for(int ii = 0; ii<ls.Length; ii++)
			avoidBinFile.Add(ls[ii].Trim());

    	useBasicAuth = false;
    	// Trim removes spaces around each word but keeps inner ones, so "toll free" stays one
    	// two-word prefix.
    	string tempStrPhonePrefix = "Tel,Phone,Telephone,Ph,toll free,ntoll-free";
				string[] strPhonePrefix = tempStrPhonePrefix.Split(seps, StringSplitOptions.RemoveEmptyEntries);
				for (int ik = 0;ik<strPhonePrefix.Length;ik++)
					acceptablePhonePrefixes.Add(strPhonePrefix[ik].Trim());
			//add 05-17-06	
				tempStrPhonePrefix = "Fx,Fax,Facsimilie";
				// The fax words are split the same way and land in acceptableFaxPrefixes, after
				// its leading entry.
				strPhonePrefix = tempStrPhonePrefix.Split(seps, StringSplitOptions.RemoveEmptyEntries);
				for (int ik = 0;ik<strPhonePrefix.Length;ik++)
					acceptableFaxPrefixes.Add(strPhonePrefix[ik].Trim());
    	
    	//3-11-2007: context defaults:
    	ContextEqualOn = false;
    	ContextInner = "";
    	ContextLeft = "";
    	ContextRight = "";

    	ContextStartOn = true;
    	ContextInnerSt = "contact";
    	ContextLeftSt = "";
    	ContextRightSt = "";

    	ContextContainsOn = false;
    	ContextInnerCo = "";
    	ContextLeftCo = "";
    	ContextRightCo = "";

    	//Operation Mode
    	opModeNative = true;
    	opModeStructured = false;
    	opModeSemiStructured = false;
    	opModeUnStructured = false;
    	selectedFunction = 0;

		// These four lists only get their leading entry; they are saved and loaded at indexes 83
		// to 86.
		exceptMailServices.Add("st");
		preferredWordsList.Add("st");
		noInAddressWords.Add("st");
		AddressMustWords.Add("st");

        // Builds the folder of the running assembly from its full path. For example,
        // "C:\Apps\Tool\app.exe" splits into four parts, and the loop joins the first three as
        // "C:\Apps\Tool"; on Linux "/opt/Tool/app.exe" gives "/opt/Tool".
        string lsInsFolder = System.Reflection.Assembly.GetAssembly(this.GetType()).Location;
        string[] lsSubs = lsInsFolder.Split(new Char[]{Path.DirectorySeparatorChar});
        for(int ii=0; ii < lsSubs.Length - 1; ii++){
			// Every part but the last directory gets a trailing separator, so the result has none.
			// Appending to the initial null works because C# concatenates null as empty.
			if(ii != (lsSubs.Length - 2))
            	insTallFolder = insTallFolder + lsSubs[ii] + Path.DirectorySeparatorChar;
            else
            	insTallFolder += lsSubs[ii];
        }
    }
	
	/// <summary>
	/// Returns the object to defaults in place. Each list is cleared and reseeded with its leading
	/// entry. Unlike the constructor, it leaves avoidBinFile and both prefix lists without their
	/// built-in words. It does not touch insTallFolder, numPagesSelected or the four crawl-state
	/// lists.
	/// </summary>
	public void InitProjectData()
    {
    	ls_primeUrl = "";
    	projectName = "untitled";
    	_sourceType = sourceType.URL;

    	searchEngines.Clear();
    	searchEngines.Add("st");
    	keyWords.Clear();
    	keyWords.Add("st");
    	urlList.Clear();
    	urlList.Add("st");

    	followOffsiteLinks = false;
    	crawlModeAuto = true;
    	retreiveByDepth = true;
    	stayInFullURL = true;
    	retreivalDepth = 2;
    	exactNumPages = 1;
    	crawlBaseURL = true;
    	stopOnDataImmediete = true;
    	
    	urlInWords.Clear();
    	urlInWords.Add("st");
    	urlOutWords.Clear();
    	urlOutWords.Add("st");

    	lastPageMod = new DateTime(2004,1,1);
    	hasValidRootDomain = true;
    	pageFilterTextConditionOr = true;
    	
    	pageMustWords.Clear();
    	pageMustWords.Add("st"); 
    	faxMustWords.Clear();
    	faxMustWords.Add("st"); 
    	phoneMustWords.Clear();
    	phoneMustWords.Add("st");
    	avoidSiteWords.Clear();
    	avoidSiteWords.Add("st");

    	noDuplicateDomains = false;
    	noDuplicateUrlDomains = false;
    	emailToMatchUrlDomain = false;

    	noInDomainWords.Clear();
    	noInDomainWords.Add("st");
    	pageTitleWords.Clear();
    	pageTitleWords.Add("st");
    	noParseExtensions.Clear();
    	noParseExtensions.Add("st");
    	acceptableFaxPrefixes.Clear();
    	acceptableFaxPrefixes.Add("st");
    	acceptablePhonePrefixes.Clear();
    	acceptablePhonePrefixes.Add("st");

    	phoneFaxLength = 10;
    	maxPagesPerSite = 30;
    	maxDataRecords = 5000;
    	keyWordPhrases = true;
    	noDataFromSearchEngine = true;
    	maxTitleLen = 128;
    	maxDescriptionLen = 512;
    	maxKeyWordsCharLen = 30;
    	maxBodyLen = 100000;
    	pageSizeInKB = true;
    	dateFormat = "st";
    	maxSleepTime = 1000;
    	maxCrawlTime = 2;

    	actAsAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; )";
    	userName = "st";
    	userPwd = "st";
    	noProxy = true;
    	userNameProxy = "";
    	userPwdProxy = "";
    	AddressProxy = "";
    	PortProxy = "80";
    	// The data folder is re-read from the environment rather than kept from the earlier value.
    	dataFolder = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
    	startUrl = "http://www.google.com/";

    	retreiveByDepthOff = false;
    	stayInFullURLOff = true;
    	retreivalDepthOff = 2;
    	exactNumPagesOff = 2;
    	offsitePageOnce = true;
    	numThreads = 5;
    	
    	validDomains.Clear();
    	validDomains.Add("st");
		// Only the leading entry is restored; the extension list from the constructor is not added
		// again.
		avoidBinFile.Clear();
		avoidBinFile.Add("st");
    	useBasicAuth = false;
    	
    	//3-11-2007: context defaults:
    	ContextEqualOn = false;
    	ContextInner = "";
    	ContextLeft = "";
    	ContextRight = "";

    	ContextStartOn = true;
    	// Unlike the constructor's single word, this holds two words joined by a carriage return
    	// and line feed.
    	ContextInnerSt = "contact\r\nabout";
    	ContextLeftSt = "";
    	ContextRightSt = "";

    	ContextContainsOn = false;
    	ContextInnerCo = "";
    	ContextLeftCo = "";
    	ContextRightCo = "";

    	//Operation Mode
    	opModeNative = true;
    	opModeStructured = false;
    	opModeSemiStructured = false;
    	opModeUnStructured = false;
    	selectedFunction = 0;

    	followRobotsProtocol = true;
    	preferredWords = false;
    	exceptMailServices.Clear();
    	exceptMailServices.Add("st");
    	preferredWordsList.Clear();
    	preferredWordsList.Add("st");
    	noInAddressWords.Clear();
    	noInAddressWords.Add("st");
    	AddressMustWords.Clear();
    	AddressMustWords.Add("st");

    	_chkUrl = true;
    	_chkEmail = true;
    	_chkMeta = false;
    	_chkFaxes = true;
    	_chkPhones = true;
    	_chkAddress = true;
    	_chkPageText = false;
    }

    #region isolated fuctions
    /// <summary>
    /// Overwrites the file named by projectName, one setting per line. The order must match the
    /// case numbers in loadProject exactly, because loading ignores the key text. Each list must
    /// hold at least one entry, or indexing Count-1 throws. A value containing a line break or a
    /// comma inside a list entry would shift or split what loadProject reads back.
    /// </summary>
    public void saveProject()
    {
		//write to file
    	StreamWriter a = new StreamWriter(projectName);
		// This line alone uses " := " with spaces; loadProject trims the space that follows ":=".
		a.WriteLine("projectName := " + projectName);
		
		// The enum is written by name, for example "sourceType := URL", which getSourceType reads
		// after trimming.
		a.WriteLine("sourceType := " + _sourceType);
		// Joins a list with commas and no key, so ["st","a","b"] writes "st," then "a," and ends
		// the line with "b", giving "st,a,b". Loading skips "st" and adds "a" and "b".
		for(int ii=0; ii < searchEngines.Count -1; ii++)
			a.Write(searchEngines[ii] +",");
		a.WriteLine(searchEngines[searchEngines.Count-1]);
		
		for(int ii=0; ii < keyWords.Count -1; ii++)
			a.Write(keyWords[ii] +",");
		a.WriteLine(keyWords[keyWords.Count-1]);

		a.WriteLine("followOffsiteLinks:="+ followOffsiteLinks);
		a.WriteLine("crawlModeAuto:="+ crawlModeAuto);
		a.WriteLine("retreiveByDepth:="+ retreiveByDepth);
		a.WriteLine("stayInFullURL:="+ stayInFullURL);
		// The next two lines are retreivalDepth and a second copy of stayInFullURL. loadProject
		// reads them as indexes 8 and 9, so dropping either line shifts every later setting.
		a.WriteLine("retreivalDepth:="+ retreivalDepth);
		//
		a.WriteLine("stayInFullURL:="+ stayInFullURL);
		
		a.WriteLine("exactNumPages:="+ exactNumPages);
		
		a.WriteLine("crawlBaseURL:="+ crawlBaseURL);
		a.WriteLine("stopOnDataImmediete:="+ stopOnDataImmediete);
		
		for(int ii=0; ii < urlInWords.Count -1; ii++)
			a.Write(urlInWords[ii] +",");
		a.WriteLine(urlInWords[urlInWords.Count-1]);
		
		for(int ii=0; ii < urlOutWords.Count -1; ii++)
			a.Write(urlOutWords[ii] +",");
		a.WriteLine(urlOutWords[urlOutWords.Count-1]);
		
		// The DateTime is written with its default string form, which depends on the current
		// culture.
		a.WriteLine("lastPageMod:="+ lastPageMod);
		a.WriteLine("hasValidRootDomain:="+ hasValidRootDomain);
		
		a.WriteLine("pageFilterTextConditionOr:="+ pageFilterTextConditionOr);
		
		for(int ii=0; ii < pageMustWords.Count -1; ii++)
			a.Write(pageMustWords[ii] +",");
		a.WriteLine(pageMustWords[pageMustWords.Count-1]);
		
		for(int ii=0; ii < faxMustWords.Count -1; ii++)
			a.Write(faxMustWords[ii] +",");
		a.WriteLine(faxMustWords[faxMustWords.Count-1]);
		
		for(int ii=0; ii < phoneMustWords.Count -1; ii++)
			a.Write(phoneMustWords[ii] +",");
		a.WriteLine(phoneMustWords[phoneMustWords.Count-1]);
		
		for(int ii=0; ii < avoidSiteWords.Count -1; ii++)
			a.Write(avoidSiteWords[ii] +",");
		a.WriteLine(avoidSiteWords[avoidSiteWords.Count-1]);
		
		a.WriteLine("noDuplicateDomains:="+ noDuplicateDomains);
		a.WriteLine("noDuplicateUrlDomains:="+ noDuplicateUrlDomains);
		a.WriteLine("emailToMatchUrlDomain:="+ emailToMatchUrlDomain);
		
		for(int ii=0; ii < noInDomainWords.Count -1; ii++)
			a.Write(noInDomainWords[ii] +",");
		a.WriteLine(noInDomainWords[noInDomainWords.Count-1]);
		
		for(int ii=0; ii < pageTitleWords.Count -1; ii++)
			a.Write(pageTitleWords[ii] +",");
		a.WriteLine(pageTitleWords[pageTitleWords.Count-1]);
		
		for(int ii=0; ii < noParseExtensions.Count -1; ii++)
			a.Write(noParseExtensions[ii] +",");
		a.WriteLine(noParseExtensions[noParseExtensions.Count-1]);

		for(int ii=0; ii < acceptableFaxPrefixes.Count -1; ii++)
			a.Write(acceptableFaxPrefixes[ii] +",");
		a.WriteLine(acceptableFaxPrefixes[acceptableFaxPrefixes.Count-1]);
		
		for(int ii=0; ii < acceptablePhonePrefixes.Count -1; ii++)
			a.Write(acceptablePhonePrefixes[ii] +",");
		a.WriteLine(acceptablePhonePrefixes[acceptablePhonePrefixes.Count-1]);
		
		a.WriteLine("phoneFaxLength:="+ phoneFaxLength);
		a.WriteLine("maxPagesPerSite:="+ maxPagesPerSite);
		a.WriteLine("maxDataRecords:="+ maxDataRecords);
		
		a.WriteLine("keyWordPhrases:="+ keyWordPhrases);
		a.WriteLine("noDataFromSearchEngine:="+ noDataFromSearchEngine);
		
		a.WriteLine("maxTitleLen:="+ maxTitleLen);
		a.WriteLine("maxDescriptionLen:="+ maxDescriptionLen);
		a.WriteLine("maxKeyWordsCharLen:="+ maxKeyWordsCharLen);
		a.WriteLine("maxBodyLen:="+ maxBodyLen);
		
		// The private field is written here so the file keeps its fixed position 39.
		a.WriteLine("pageSizeInKB:="+ pageSizeInKB);
		
		a.WriteLine("dateFormat:=" +dateFormat);
		
		a.WriteLine("maxSleepTime:="+ maxSleepTime);
		a.WriteLine("maxCrawlTime:="+ maxCrawlTime);
		
		a.WriteLine("actAsAgent:=" +actAsAgent);
		a.WriteLine("userName:="+ userName);
		a.WriteLine("userPwd:="+ userPwd);
		
		a.WriteLine("noProxy:="+ noProxy);
		a.WriteLine("userNameProxy:=" +userNameProxy);
		a.WriteLine("userPwdProxy:=" +userPwdProxy);
	    
	    a.WriteLine("AddressProxy:=" +AddressProxy);
	    a.WriteLine("PortProxy:=" +PortProxy);
	    
	    a.WriteLine("dataFolder:="+dataFolder);
	    a.WriteLine("startUrl:="+ startUrl);
	    
	    // urlList is written here, at index 53, not next to searchEngines and keyWords.
	    for(int ii=0; ii < urlList.Count -1; ii++)
			a.Write(urlList[ii] +",");
		a.WriteLine(urlList[urlList.Count-1]);

	    
	    a.WriteLine("retreiveByDepthOff:="+ retreiveByDepthOff);
	    a.WriteLine("stayInFullURLOff:="+ stayInFullURLOff);
	    a.WriteLine("retreivalDepthOff:="+ retreivalDepthOff);
	    a.WriteLine("exactNumPagesOff:="+ exactNumPagesOff);
	    
	    a.WriteLine("offsitePageOnce:="+ offsitePageOnce);
	    a.WriteLine("numThreads:="+ numThreads);
	    	
		for(int ii=0; ii < validDomains.Count -1; ii++)
			a.Write(validDomains[ii] +",");
		a.WriteLine(validDomains[validDomains.Count-1]);
		
		
		for(int ii=0; ii < avoidBinFile.Count -1; ii++)
			a.Write(avoidBinFile[ii] +",");
		a.WriteLine(avoidBinFile[avoidBinFile.Count-1]);
	    
		
		// useBasicAuth is index 62, the last line before the context groups.
		a.WriteLine("useBasicAuth:="+ useBasicAuth);

		//3-11-2007: (Context Infrmation)
		// The context texts keep one line each: their line breaks are written as tabs.
		a.WriteLine("ContextEqualOn:="+ ContextEqualOn);
		a.WriteLine("ContextInner:=" + ContextInner.Replace("\r", "").Replace("\n", "\t"));
    	a.WriteLine("ContextLeft:=" + ContextLeft.Replace("\r", "").Replace("\n", "\t"));
	    a.WriteLine("ContextRight:=" + ContextRight.Replace("\r", "").Replace("\n", "\t"));
		a.WriteLine("ContextStartOn:="+ ContextStartOn);
		a.WriteLine("ContextInnerSt:=" + ContextInnerSt.Replace("\r", "").Replace("\n", "\t"));
			a.WriteLine("ContextLeftSt:=" + ContextLeftSt.Replace("\r", "").Replace("\n", "\t"));
		    a.WriteLine("ContextRightSt:=" + ContextRightSt.Replace("\r", "").Replace("\n", "\t"));
		a.WriteLine("ContextContainsOn:="+ ContextContainsOn);
		a.WriteLine("ContextInnerCo:=" + ContextInnerCo.Replace("\r", "").Replace("\n", "\t"));
			a.WriteLine("ContextLeftCo:=" + ContextLeftCo.Replace("\r", "").Replace("\n", "\t"));
		    a.WriteLine("ContextRightCo:=" + ContextRightCo.Replace("\r", "").Replace("\n", "\t"));

		//3-11-2007: Operation Mode Values
		a.WriteLine("opModeNative:="+ opModeNative);
    	a.WriteLine("opModeStructured:="+ opModeStructured);
	    a.WriteLine("opModeSemiStructured:="+ opModeSemiStructured);
		a.WriteLine("opModeUnStructured:="+ opModeUnStructured);
    	a.WriteLine("selectedFunction:="+ selectedFunction);
		a.WriteLine("numPagesSelected:="+ numPagesSelected);

		//01-11-07
		a.WriteLine("followRobotsProtocol:="+ followRobotsProtocol);
		a.WriteLine("preferredWords:="+ preferredWords); 

		// but we need the following data, sigh, 11-21-07
		for(int ii=0; ii < exceptMailServices.Count -1; ii++)
			a.Write(exceptMailServices[ii] +",");
		a.WriteLine(exceptMailServices[exceptMailServices.Count-1]);
		
		for(int ii=0; ii < preferredWordsList.Count -1; ii++)
			a.Write(preferredWordsList[ii] +",");
		a.WriteLine(preferredWordsList[preferredWordsList.Count-1]);
		//

		for(int ii=0; ii < noInAddressWords.Count -1; ii++)
			a.Write(noInAddressWords[ii] +",");
		a.WriteLine(noInAddressWords[noInAddressWords.Count-1]);
		
		for(int ii=0; ii < AddressMustWords.Count -1; ii++)
			a.Write(AddressMustWords[ii] +",");
		a.WriteLine(AddressMustWords[AddressMustWords.Count-1]);


		// for the checked boxes:11-21-07
		a.WriteLine("_chkUrl:="+ _chkUrl);
		a.WriteLine("_chkEmail:="+ _chkEmail);
		a.WriteLine("_chkMeta:="+ _chkMeta);
		a.WriteLine("_chkFaxes:="+ _chkFaxes);
		a.WriteLine("_chkPhones:="+ _chkPhones);
		a.WriteLine("_chkAddress:="+ _chkAddress);
		a.WriteLine("_chkPageText:="+ _chkPageText);

		// Ends the settings block; loadProject counts sections by lines that start with this text.
		a.WriteLine("###############");

		a.Flush();
		a.Close();
	}
    
    /// <summary>
    /// Uses exact, case-sensitive matches. Any other text, including "URL" or unknown values, gives
    /// sourceType.URL.
    /// </summary>
    private sourceType getSourceType(string ins)
    {
    	if(ins.Equals("searchEngine")) 
			return sourceType.searchEngine;
		else if(ins.Equals("URLList"))	
			return sourceType.URLList;
		else
			return sourceType.URL;

    }
    
    /// <summary>
    /// Reads the file named by projectName line by line. j is the line index within a section and i
    /// counts the separator lines seen. Once the file is open, every setting and list goes back to
    /// its default (the file name is kept), so the lists hold only the leading entry and what this
    /// file holds. Any exception stops reading, shows a message box and leaves the fields already
    /// loaded in place.
    /// </summary>
    public void loadProject()
    {
		string line = "";
		StreamReader a = null;
		try{
			// Splitting "maxPagesPerSite:=30" gives ["maxPagesPerSite","30"]. Only ls[1] is used,
			// so a value containing ":=" keeps just the text before its second ":=".
			string[] seps = {":="};
			int i=0;
			int j=0;
			char[] seps2 = {','};
			//read the file
			a = new StreamReader(projectName);
			string fileName = projectName;
			InitProjectData();
			projectName = fileName;
			curProjLinks.Clear();
			ls_visitedUrls.Clear();
			ls_primeUrls.Clear();
			ls_robotExcludes.Clear();
			ls_finishedDepth = -1;
			while((line = a.ReadLine()) != null)
    		{
    			// Cases 0 to 93 cover the settings lines; the separator at line index 94 and the
    			// state sections after it are read in the else branch below.
    			if(i == 0 && j <= 93)
    			{
					string[] ls 	= line.Split(seps, StringSplitOptions.None);
					// List lines have no key, so ls2 holds all items and the loops start at 1 to
					// skip the leading entry.
					string[] ls2 	= line.Split(seps2);

					switch (j){
						// A line with no ":=" leaves ls with one element, and ls[1] throws into
						// the catch block.
						case 0: projectName = ls[1].Trim(); break;
						case 1: _sourceType = getSourceType(ls[1].Trim()); break;
						// Items follow the leading entry that InitProjectData left in the list.
						case 2: for(int ii = 1; ii < ls2.Length; ii++) searchEngines.Add(ls2[ii]); break;
						case 3: for(int ii = 1; ii < ls2.Length; ii++) keyWords.Add(ls2[ii]); break;
						// Convert.ToBoolean accepts the "True" or "False" text that saveProject
						// writes; anything else throws.
						case 4: followOffsiteLinks =  System.Convert.ToBoolean(ls[1]); break;
						case 5: crawlModeAuto =  System.Convert.ToBoolean(ls[1]); break;
						case 6: retreiveByDepth = System.Convert.ToBoolean(ls[1]); break;
						case 7: stayInFullURL = System.Convert.ToBoolean(ls[1]); break;
					
						case 8: retreivalDepth =  System.Convert.ToInt32(ls[1]); break;
						case 9: stayInFullURL =  System.Convert.ToBoolean(ls[1]); break;

						case 10: exactNumPages =  System.Convert.ToInt32(ls[1]); break;
					
						case 11: crawlBaseURL =  System.Convert.ToBoolean(ls[1]); break;
						case 12: stopOnDataImmediete =  System.Convert.ToBoolean(ls[1]); break;
						case 13: for(int ii = 1; ii < ls2.Length; ii++) urlInWords.Add(ls2[ii]); break;
						case 14: for(int ii = 1; ii < ls2.Length; ii++) urlOutWords.Add(ls2[ii]); break;
					
						// Parsed with the current culture, so the date must have been written
						// under a compatible one.
						case 15: lastPageMod = System.Convert.ToDateTime(ls[1]); break;
						case 16: hasValidRootDomain = System.Convert.ToBoolean(ls[1]); break;

						case 17: pageFilterTextConditionOr = System.Convert.ToBoolean(ls[1]); break;
						case 18: for(int ii = 1; ii < ls2.Length; ii++) pageMustWords.Add(ls2[ii]); break;
						case 19: for(int ii = 1; ii < ls2.Length; ii++) faxMustWords.Add(ls2[ii]); break;
						case 20: for(int ii = 1; ii < ls2.Length; ii++) phoneMustWords.Add(ls2[ii]); break;
						case 21: for(int ii = 1; ii < ls2.Length; ii++) avoidSiteWords.Add(ls2[ii]); break;
					
						case 22: noDuplicateDomains = System.Convert.ToBoolean(ls[1]); break;
						case 23: noDuplicateUrlDomains = System.Convert.ToBoolean(ls[1]); break;
						case 24: emailToMatchUrlDomain = System.Convert.ToBoolean(ls[1]); break;
						case 25: for(int ii = 1; ii < ls2.Length; ii++) noInDomainWords.Add(ls2[ii]); break;
						case 26: for(int ii = 1; ii < ls2.Length; ii++) pageTitleWords.Add(ls2[ii]); break;
						case 27: for(int ii = 1; ii < ls2.Length; ii++) noParseExtensions.Add(ls2[ii]); break;

						case 28: for(int ii = 1; ii < ls2.Length; ii++) acceptableFaxPrefixes.Add(ls2[ii]); break;
						case 29: for(int ii = 1; ii < ls2.Length; ii++) acceptablePhonePrefixes.Add(ls2[ii]); break;

						case 30: phoneFaxLength =  System.Convert.ToInt32(ls[1]); break;
						case 31: maxPagesPerSite = System.Convert.ToInt32(ls[1]); break;
						case 32: maxDataRecords =  System.Convert.ToInt32(ls[1]); break;

						case 33: keyWordPhrases = System.Convert.ToBoolean(ls[1]); break;
						case 34: noDataFromSearchEngine =  System.Convert.ToBoolean(ls[1]); break;

						case 35: maxTitleLen =  System.Convert.ToInt32(ls[1]); break;
						case 36: maxDescriptionLen =  System.Convert.ToInt32(ls[1]); break;
						case 37: maxKeyWordsCharLen =  System.Convert.ToInt32(ls[1]); break;
						case 38: maxBodyLen =  System.Convert.ToInt32(ls[1]); break;

						case 39: pageSizeInKB = System.Convert.ToBoolean(ls[1]); break;
						case 40: dateFormat = ls[1]; break;

						case 41: maxSleepTime =  System.Convert.ToInt32(ls[1]); break;
						case 42: maxCrawlTime = System.Convert.ToInt32(ls[1]); break;

						case 43: actAsAgent = ls[1]; break;
						case 44: userName = ls[1]; break;
						case 45: userPwd = ls[1]; break;

						case 46: noProxy =  System.Convert.ToBoolean(ls[1]); break;
						case 47: userNameProxy = ls[1]; break;
						case 48: userPwdProxy = ls[1]; break;
						case 49: AddressProxy = ls[1]; break;
						case 50: PortProxy = ls[1]; break;
						case 51: dataFolder = ls[1]; break;
						case 52: startUrl = ls[1]; break; 
					
						case 53: for(int ii = 1; ii < ls2.Length; ii++) urlList.Add(ls2[ii]); break;

						case 54: retreiveByDepthOff =  System.Convert.ToBoolean(ls[1]); break;
						case 55: stayInFullURLOff =  System.Convert.ToBoolean(ls[1]); break;
						case 56: retreivalDepthOff =  System.Convert.ToInt32(ls[1]); break;

						case 57: exactNumPagesOff =  System.Convert.ToInt32(ls[1]); break;
						case 58: offsitePageOnce =  System.Convert.ToBoolean(ls[1]); break;

						case 59: numThreads =  System.Convert.ToInt32(ls[1]); break;
					
						case 60: for(int ii = 1; ii < ls2.Length; ii++) validDomains.Add(ls2[ii]); break;
						case 61: for(int ii = 1; ii < ls2.Length; ii++) avoidBinFile.Add(ls2[ii]); break;
					
						case 62: useBasicAuth =  System.Convert.ToBoolean(ls[1]); break;

						case 63: ContextEqualOn = System.Convert.ToBoolean(ls[1]); break;
						case 64: ContextInner = (ls[1]).Replace("\t", "\r\n"); break;
						case 65: ContextLeft = (ls[1]).Replace("\t", "\r\n"); break;
						case 66: ContextRight = (ls[1]).Replace("\t", "\r\n"); break;
						case 67: ContextStartOn = System.Convert.ToBoolean(ls[1]); break;
						case 68: ContextInnerSt = (ls[1]).Replace("\t", "\r\n"); break;
						case 69: ContextLeftSt = (ls[1]).Replace("\t", "\r\n"); break;
						case 70: ContextRightSt = (ls[1]).Replace("\t", "\r\n"); break;
						case 71: ContextContainsOn = System.Convert.ToBoolean(ls[1]); break;
						case 72: ContextInnerCo = (ls[1]).Replace("\t", "\r\n"); break;
						case 73: ContextLeftCo = (ls[1]).Replace("\t", "\r\n"); break;
						case 74: ContextRightCo = (ls[1]).Replace("\t", "\r\n"); break;

						case 75: opModeNative = System.Convert.ToBoolean(ls[1]); break;
						case 76: opModeStructured = System.Convert.ToBoolean(ls[1]); break;
						case 77: opModeSemiStructured = System.Convert.ToBoolean(ls[1]); break;
						case 78: opModeUnStructured = System.Convert.ToBoolean(ls[1]); break;
						case 79: selectedFunction  = System.Convert.ToInt32(ls[1]); break;
						case 80: numPagesSelected = System.Convert.ToInt32(ls[1]); break;

						case 81: followRobotsProtocol = System.Convert.ToBoolean(ls[1]); break;
						case 82: preferredWords = System.Convert.ToBoolean(ls[1]); break;

						case 83: for(int ii = 1; ii < ls2.Length; ii++) exceptMailServices.Add(ls2[ii]); break;
						case 84: for(int ii = 1; ii < ls2.Length; ii++) preferredWordsList.Add(ls2[ii]); break;

						case 85: for(int ii = 1; ii < ls2.Length; ii++) noInAddressWords.Add(ls2[ii]); break;
						case 86: for(int ii = 1; ii < ls2.Length; ii++) AddressMustWords.Add(ls2[ii]); break;

						case 87: _chkUrl = System.Convert.ToBoolean(ls[1]); break;
						case 88: _chkEmail = System.Convert.ToBoolean(ls[1]); break;
						case 89: _chkMeta = System.Convert.ToBoolean(ls[1]); break;
						case 90: _chkFaxes = System.Convert.ToBoolean(ls[1]); break;
						case 91: _chkPhones = System.Convert.ToBoolean(ls[1]); break;
						case 92: _chkAddress = System.Convert.ToBoolean(ls[1]); break;
						case 93: _chkPageText = System.Convert.ToBoolean(ls[1]); break;
					
						default: break;
					}
				}
				else
				{
					if(line.StartsWith("###############")){
						// The section counter advances and j returns to 0. The continue skips the
						// j increment, so the first line after a separator is index 0.
						i = i+1;
						j = 0;

						//now, we need to restore the lists
						continue;
					}
					else if(i == 1){
						// The first line of section 1 must contain ":=" followed by an integer,
						// which becomes ls_finishedDepth.
						if(j == 0){
							string[] ls 	= line.Split(seps,StringSplitOptions.RemoveEmptyEntries);
							string[] ls2 	= line.Split(seps2);
							ls_finishedDepth = System.Convert.ToInt32(ls[1]);
						}else if(j==1){
							// The second line of section 1 holds the prime URL after ":="; later
							// lines of that section are ignored.
							ls_primeUrl		= line.Split(seps, StringSplitOptions.None)[1];
						}
					}
					// load the other four lists
					else if(i == 2)	curProjLinks.Add(line); 
					else if(i == 3)	ls_visitedUrls.Add(line); 
					else if(i == 4)	ls_primeUrls.Add(line); 
					else if(i == 5)	ls_robotExcludes.Add(line); 

				}

				// Counts every line except separators, including ignored ones, so positions stay
				// in step with saveProject.
				j = j+1;
    		}
			a.Close();
		}catch(Exception excep){
			if (a != null) a.Close();
			// Shows the line being read when the error occurred, which identifies the setting that
			// failed to convert.
			MessageBox.Show(line + "ProjectFile corrupted : " + excep.Message);
		}
    }
    #endregion
}
}
