/*
 * Crawls web sites breadth-first, one depth level at a time, and sends each fetched page's
 * extracted contact or table data through user filters to the main form. switchOnSource gathers
 * start URLs from search-engine results, a single URL or a URL list, and calls crawlSite for each
 * one. crawlSite moves links from nextQ into curQ at each depth, runs a batch of myHTTPWR workers
 * on threads, polls their done flags, records their results and filters their links into nextQ.
 * The queues, the visited set, the robots exclusions and the stop flags are static and shared with
 * the workers, and projectData must be set before construction. Saved state lets ResumeCrawlSite
 * continue from the next depth.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text.RegularExpressions;
using System.Text;
using System.IO;
using System.Collections;
using System.Windows.Forms;
using System.Threading;
namespace brilaTro
{
    /// <summary>
    /// Crawl state lives in static fields, so every Spider instance shares the same queues, visited
    /// URLs, exclusions and flags; only the worker arrays, log writers, contact rules and the form
    /// reference are per instance.
    /// </summary>
    class Spider
    {
        # region fields
        //variables data
        internal static ProjectData projectData;
        /// <summary>
        /// URLs waiting to be fetched at the current depth. The constructor wraps it with
        /// Queue.Synchronized. crawlSite fills it from nextQ at the start of each depth and also
        /// adds robots.txt and start URLs as robots results are handled.
        /// </summary>
        internal static Queue curQ;
        /// <summary>
        /// Links found by finished workers and accepted by filterNextQ, held until the next depth
        /// begins; its Contains check keeps the same link from being queued twice within one depth.
        /// </summary>
        internal static Queue nextQ;
        /// <summary>
        /// URLs whose fetch result has been recorded. The same instance is handed to every worker
        /// as urlsDone, and the crawl loop uses it to skip queue entries and to avoid recording one
        /// worker's result twice.
        /// </summary>
        internal static ObvitecHashSet visitedUrls;
        /// <summary>
        /// Authorities already seen while moving links into curQ; a robots.txt request is queued
        /// once for each new one. It is kept across sites and restored on resume.
        /// </summary>
        internal static ObvitecHashSet primeUrls;
        /// <summary>
        /// Distinct start authorities crawled in this run; cleared by switchOnSource and shown as
        /// the sites-processed count after each depth.
        /// </summary>
        internal static ObvitecHashSet primeUrlsAttempted;
        /// <summary>
        /// Maps an authority to its robots exclusions joined with ':', for example "/a:/b"; read by
        /// checkRobotOK and handed to the form after each batch as "authority:paths".
        /// </summary>
        internal static Dictionary<string, string> robotExcludes;
        /// <summary>
        /// Authority of the current start URL; a link whose authority differs from it counts as
        /// offsite.
        /// </summary>
        internal static string primeUrl;
        /// <summary>
        /// filterNextQ adds one for each offsite link it accepts and compares the value with
        /// exactNumPagesOff before adding; init sets it back to 0 for every site.
        /// </summary>
        internal static int numOffsitePages = 0;//used to limit crawling to set number of offsite URLs
        /// <summary>
        /// Running total shown on the URLs-processed label; switchOnSource resets it at the start
        /// of a run.
        /// </summary>
        internal static int numPagesTotal = 0;
        /// <summary>
        /// Address and phone rules loaded in the constructor and shared by every worker; setProject
        /// ties them to the current projectData.
        /// </summary>
        internal ContactRule contactRule;
        /// <summary>
        /// Set when crawlSite or ResumeCrawlSite starts; cleared when a run ends or when the time
        /// limit aborts the threads.
        /// </summary>
        internal bool Busy;
        /// <summary>
        /// Incremented once a second by the timer callback setTimeOut; also used as the elapsed
        /// seconds when the transfer speed is computed.
        /// </summary>
        private static int counts = 0;//counts secs - used to break off time exceeded sites
        /// <summary>
        /// The one timer that calls setTimeOut; startCrawlClock disposes it and starts a new one.
        /// </summary>
        private static System.Threading.Timer crawlClock;
        /// <summary>
        /// crawlSite adds one for each "E-Mail" label left in a page's result after
        /// getFilteredEmail.
        /// </summary>
        internal int emailIDsGot = 0;//global count of email ids got
        /// <summary>
        /// Set by setTimeOut when the tick count reaches the limit; crawlSite checks it before
        /// starting a batch and again on every polling pass.
        /// </summary>
        internal static bool siteTimedOut = false;//flag used to remove threads and halt crawl
        /// <summary>
        /// Sum of the reported content lengths, with 1000 added when a length cannot be parsed;
        /// divided by 1000 and by counts for the speed figure.
        /// </summary>
        private static int recdBytes = 0;//bytes recd for reporting traffic/speed/latency
        /// <summary>
        /// Workers for the current batch, one per scheduled URL; rebuilt for every batch.
        /// </summary>
        myHTTPWR[] tsw = null;//thread for handling GET request
        /// <summary>
        /// Threads running the workers' processWebPage; AbortProcess and AbortAllThreads walk this
        /// array.
        /// </summary>
        private Thread[] tst =null;//holds a collection of websites/site being crawled    
        /// <summary>
        /// Set by AbortProcess, AbortAllThreads and when the page quota is met; while it is set
        /// crawlSite starts no batch and returns.
        /// </summary>
        private static bool noNewThread = false;//flag used to halt FETCH to start after aborted
        /// <summary>
        /// Set by AbortProcess; switchOnSource checks it before each further site, and resetProcess
        /// clears it.
        /// </summary>
        private static bool stopProcess = false;
        /// <summary>
        /// While set, crawlSite sends accepted links to the form's saved list instead of nextQ.
        /// </summary>
        private static bool noNextQ = false;//when stop button is clicked this flag is set - stops adding to QuerQ but does not abort
        //logging
        private StreamWriter rfo = null;
        /// <summary>
        /// Synchronized wrapper over rfo built in the constructor; given to every worker as its
        /// logger, so the crawl loop and the worker threads write through one writer.
        /// </summary>
        TextWriter fo = null;
        /// <summary>
        /// Main form; grid, label and progress updates go through it, mostly with Invoke so they
        /// run on the thread that owns the form.
        /// </summary>
        private FormMain form;

        internal event EventHandler Changed;
        #endregion
        /// <summary>
        /// When false, every form update wrapped in a gui check is skipped; the end of a run is
        /// still reported to the form's onReady.
        /// </summary>
        internal bool gui = true;//no form support when running headless
        /// <summary>
        /// Builds the shared sets and synchronized queues, resets site state and loads the contact
        /// rules from the user's application data folder. Because the static fields are assigned
        /// here, creating a second Spider replaces the first one's crawl state.
        /// </summary>
        internal Spider(FormMain form)
        {
            visitedUrls = new ObvitecHashSet();//shared variable used to hold visited URLs -do not give a capacity since it effects performance esp for big sites -has to be per thread
            primeUrls = new ObvitecHashSet();
            primeUrlsAttempted = new ObvitecHashSet();
            robotExcludes = new Dictionary<string, string>();
            Queue qtemp = new Queue();
            curQ = Queue.Synchronized(qtemp);
            Queue qnext = new Queue();
            nextQ = Queue.Synchronized(qnext);

            siteTimedOut = false;//enables crawling to time out
            this.form = form;
            primeUrl = "";
            numOffsitePages = 0;
            contactRule = new ContactRule();
            // Rule files and the log live under the user's roaming application data folder, in
            // obvitecSmart\SmartMove.
            string appPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
            appPath += "\\obvitecSmart\\SmartMove\\";
            contactRule.loadAddresDictionaries(appPath + "contactWords.txt");//load some POaddress words
            contactRule.loadPOAddressRules();//load some json rules
            contactRule.loadPhoneRules(appPath + "phones.rup");
            // Reads the static projectData, so it has to be assigned before construction;
            // switchOnSource calls setProject again before every run.
            contactRule.setProject(projectData);//check what rules are being used
            // StreamWriter with a path overwrites the file, so each Spider starts a fresh
            // weblog.txt; AutoFlush writes every line at once, which keeps the log current if a
            // thread is aborted.
            rfo = new StreamWriter(appPath + "weblog.txt");//logging
            rfo.AutoFlush = true;
            // TextWriter.Synchronized serialises writes, so several threads can log through fo at
            // the same time.
            fo = TextWriter.Synchronized(rfo);//test
        }
        /// <summary>
        /// Resets per-site state before crawlSite starts on a new start URL. primeUrls,
        /// primeUrlsAttempted, robotExcludes and stopProcess are left untouched, so they carry over
        /// between the sites of one run.
        /// </summary>
        private void init()//clean up for next crawl
        {
            curQ.Clear();
            nextQ.Clear();
            visitedUrls.Clear();
            noNewThread = false;
            noNextQ = false;
            primeUrl = "";
            numOffsitePages = 0;
        }
        /// <summary>
        /// Timer callback, run once a second on a thread-pool thread. Example: maxCrawlTime 5 gives
        /// a limit of 300 ticks, and the tick that makes counts equal 300 sets siteTimedOut. The
        /// comparison is for equality, so the flag is set only on that one tick.
        /// </summary>
        private static void setTimeOut(object o)//helper function to time out crawl
        {
            counts++;
            if (projectData.maxCrawlTime * 60 == counts)
            {
                siteTimedOut = true;
            }

        }
        /// <summary>
        /// Starts the crawl time limit from now: counts and siteTimedOut are cleared and the
        /// previous timer is replaced, so only one timer ticks.
        /// </summary>
        private static void startCrawlClock()
        {
            counts = 0;
            siteTimedOut = false;
            if (crawlClock != null)
            {
                crawlClock.Dispose();
            }
            crawlClock = new System.Threading.Timer(setTimeOut, null, 1000, 1000);//to set a timeout if user requested crawl time exceedd
        }
        /// <summary>
        /// Stops the whole run: stopProcess keeps switchOnSource from starting further sites,
        /// noNewThread blocks new batches, and each thread of the current batch gets Thread.Abort,
        /// which raises ThreadAbortException in it.
        /// </summary>
        public void AbortProcess()
        {
            stopProcess = true;
            noNewThread = true;
            if (tst != null)
            {
                for (int i = 0; i < tst.Length; i++)
                {
                    if (tst[i] != null)
                    {
                        tst[i].Abort();
                    }
                }
            }
        }
        /// <summary>
        /// Clears the two stop flags so a later crawl can start batches again; noNextQ and
        /// siteTimedOut are not touched.
        /// </summary>
        public void resetProcess()//doesnt seem to be any way to restart a thread other than haltin the old one and by some magic creating a new one
        {
            stopProcess = false;
            noNewThread = false;
        }
        /// <summary>
        /// Aborts the current batch and blocks new batches but, unlike AbortProcess, leaves
        /// stopProcess alone, so switchOnSource still goes on to the next site. crawlSite calls it
        /// when the time limit is hit.
        /// </summary>
        internal void AbortAllThreads()
        {
            noNewThread = true;
            if (tst != null)
            {
                for (int i = 0; i < tst.Length; i++)
                {
                    if (tst[i] != null)
                    {
                        tst[i].Abort();
                    }
                }
            }
        }
        /// <summary>
        /// Running workers finish normally; from then on their links go to the form's saved list
        /// instead of nextQ, so the crawl ends with the current depth and the saved links can seed
        /// a resume.
        /// </summary>
        internal void stopQueAllThreads()//stop queueing - will exit once all running threads are closed
        {
            noNextQ = true;
        }
        # region searchengine
        /// <summary>
        /// Fetches a page with one blocking GET and returns the body as text. A failure while
        /// reading the body shows a message box and returns an empty string; a WebException from
        /// the request goes back to the processX caller.
        /// </summary>
        private string getWebPage(String url)
        {
            string webdata = "";
            try
            {
                System.Net.WebRequest myReq = System.Net.WebRequest.Create(url);
                ((HttpWebRequest)myReq).UserAgent =
                "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; )";
                // GetResponse throws WebException for failed connections and for HTTP error
                // statuses, which lands in the outer catch.
                System.Net.WebResponse result = myReq.GetResponse();
                Stream ReceiveStream = result.GetResponseStream();
                StreamReader sr = new StreamReader(ReceiveStream);
                try
                {
                    webdata = sr.ReadToEnd();
                }
                catch (Exception aex)
                {
                    MessageBox.Show("Server!! " + aex.Message);
                }
                // Frees the connection for the next results page (two per server or proxy).
                result.Close();
            }
            catch (WebException wex)
            {
                throw wex;
            }
            return webdata;
        }
        /// <summary>
        /// Finds the result total on a Google page: after the text token "of about", the next text
        /// token has its commas stripped and is parsed. If that parse fails, maxP becomes 1 and the
        /// following text tokens are tried until one parses. Returns 0 when the marker never
        /// appears.
        /// </summary>
        private int getMaxPagesGoogle(List<Token> toks)
        {
            bool foundP = false;
            int maxP = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                Token tempToken = toks[i];
                if (tempToken.tokenType == TokenType.TextToken)
                {
                    if (foundP)
                    {
                        try
                        {
                            //22,950,000 for output but 100 for SR
                            String t = tempToken.tokenText;
                            char[] texts = t.ToCharArray();
                            StringBuilder ns = new StringBuilder();
                            // Drops the thousands separators, so "1,850" becomes "1850" and parses
                            // to 1850.
                            for (int c = 0; c < texts.Length; c++)
                            {
                                if (texts[c] == ',')
                                {
                                    continue;
                                }
                                ns.Append(texts[c]);
                            }
                            // Convert.ToInt32 throws FormatException on an empty or non-numeric
                            // string and OverflowException above int.MaxValue; both reach the
                            // catch.
                            maxP = Convert.ToInt32(ns.ToString());//for 10 pages per SR  100/10=10(2 if out is doubled) but for Google 20:/10=2 
                        }
                        catch (Exception eid)
                        {
                            maxP = 1;
                            continue;
                        }
                        break;
                    }
                    if (!foundP)
                    {
                        if (tempToken.tokenText.Equals("of about"))
                        {
                            foundP = true;
                        }
                    }
                }
            }
            return maxP;
        }
        /// <summary>
        /// Looks for the text "ALL RESULTS" inside an h1 element, then parses the next text token
        /// with the pattern "N of TOTAL". foundC stays set, so if that token does not parse the
        /// following ones are tried, each failure leaving maxP at 1.
        /// </summary>
        private int getMaxPagesBing(List<Token> toks)
        {
            bool foundC = false;
            bool foundH = false;
            int maxP = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                Token tempToken = toks[i];
                if (tempToken.tokenType == TokenType.TextToken)
                {
                    if (foundC)
                    {
                        try
                        {
                            //1 - 10 of 4,550,000
                            String t = tempToken.tokenText;
                            // Group 2 holds the total: "1 - 10 of 4,550,000" gives "4,550,000",
                            // which becomes 4550000. Without a match the string stays empty and
                            // the parse throws.
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"([\d-]+) of ([\d,]+)");
                            string no = "";
                            if (r.IsMatch(t))
                            {
                                System.Text.RegularExpressions.MatchCollection rs = r.Matches(t);
                                no = rs[0].Groups[2].Value;
                            }
                            char[] texts = no.ToCharArray();
                            StringBuilder ns = new StringBuilder();
                            for (int c = 0; c < texts.Length; c++)
                            {
                                if (texts[c] == ',')
                                {
                                    continue;
                                }
                                ns.Append(texts[c]);
                            }
                            maxP = Convert.ToInt32(ns.ToString());//for 10 pages per SR  100/10=10(2 if out is doubled) but for Google 20:/10=2 
                        }
                        catch (Exception eid)
                        {
                            maxP = 1;
                            continue;
                        }
                        break;
                    }
                    if (foundH)
                    {
                        if (!foundC && tempToken.tokenText.Equals("ALL RESULTS"))
                        {
                            foundC = true;
                        }
                    }
                }
                else if (tempToken.tokenType == TokenType.StartToken)
                {
                    // h1 start and stop tokens bracket the heading in which the "ALL RESULTS"
                    // label is searched.
                    if (tempToken.tokenName.Equals("h1"))
                    {
                        foundH = true;
                    }
                }
                else if (tempToken.tokenType == TokenType.StopToken)
                {
                    if (tempToken.tokenName.Equals("/h1"))
                    {
                        foundH = false;
                    }
                }
            }
            return maxP;
        }
        /// <summary>
        /// Parsing starts at the first text token that begins with "1 - 10 of ", the same token
        /// that set the flag. A failed parse sets maxP to 1 and moves on to later text tokens.
        /// </summary>
        private int getMaxPagesYahoo(List<Token> toks)
        {
            bool foundC = false;
            int maxP = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                Token tempToken = toks[i];

                if (tempToken.tokenType == TokenType.TextToken)
                {

                    if (!foundC)
                    {
                        if (tempToken.tokenText.StartsWith("1 - 10 of "))
                        {
                            foundC = true;
                        }
                    }
                    if (foundC)
                    {
                        try
                        {
                            //1 - 10 of 4,550,000
                            String t = tempToken.tokenText;
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"([\d-]+) of ([\d,]+)");
                            string no = "";
                            if (r.IsMatch(t))
                            {
                                System.Text.RegularExpressions.MatchCollection rs = r.Matches(t);
                                no = rs[0].Groups[2].Value;
                            }
                            char[] texts = no.ToCharArray();
                            StringBuilder ns = new StringBuilder();
                            for (int c = 0; c < texts.Length; c++)
                            {
                                if (texts[c] == ',')
                                {
                                    continue;
                                }
                                ns.Append(texts[c]);
                            }
                            maxP = Convert.ToInt32(ns.ToString());//for 10 pages per SR  100/10=10(2 if out is doubled) but for Google 20:/10=2 
                        }
                        catch (Exception eid)
                        {
                            maxP = 1;
                            continue;
                        }
                        break;
                    }
                }
            }
            return maxP;
        }
        /// <summary>
        /// Tries every text token with the pattern "of TOTAL for" until one parses; tokens without
        /// a match leave the string empty, so the parse throws and maxP is set to 1 before the next
        /// token. Result: the first total found, 1 if only unparsable text was seen, 0 if there was
        /// no text token at all.
        /// </summary>
        private int getMaxPagesAsk(List<Token> toks)
        {
            int maxP = 0;
            for (int i = 0; i < toks.Count; i++)
            {
                Token tempToken = toks[i];
                if (tempToken.tokenType == TokenType.TextToken)
                {
                        try
                        {
                            //Showing 1 to 10 of 1,850,000 for bbc and OR
                            String t = tempToken.tokenText;
                            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"of ([\d,]+) for");
                            string no = "";
                            if (r.IsMatch(t))
                            {
                                System.Text.RegularExpressions.MatchCollection rs = r.Matches(t);
                                no = rs[0].Groups[1].Value;
                            }
                            char[] texts = no.ToCharArray();
                            StringBuilder ns = new StringBuilder();
                            for (int c = 0; c < texts.Length; c++)
                            {
                                if (texts[c] == ',')
                                {
                                    continue;
                                }
                                ns.Append(texts[c]);
                            }
                            maxP = Convert.ToInt32(ns.ToString());//for 10 pages per SR  100/10=10(2 if out is doubled) but for Google 20:/10=2 
                        }
                        catch (Exception eid)
                        {
                            maxP = 1;
                            continue;
                        }
                        break;
                }
            }
            return maxP;
        }
        /// <summary>
        /// Builds the URL for a given results page with a start offset of curPage * 10, so curPage
        /// 2 gives start=20. An engine name not listed returns an empty string.
        /// </summary>
        private string getNextURL(string search_engine, string keyWords, int curPage)
        {
            string nextURL = "";
            if (search_engine.Equals("Google"))
            {
                string sp = Convert.ToString((curPage) * 10);
                nextURL = "http://www.google.com/search?hl=en&q=" + keyWords + "&start=" + sp + "&sa=N";
            }
            if (search_engine.Equals("Bing"))//bing
            {
                string sp = Convert.ToString((curPage) * 10);
                nextURL = "http://www.google.com/search?hl=en&q=" + keyWords + "&start=" + sp + "&sa=N";
            }
            if (search_engine.Equals("Yahoo"))
            {
                string sp = Convert.ToString((curPage) * 10);
                nextURL = "http://www.google.com/search?hl=en&q=" + keyWords + "&start=" + sp + "&sa=N";
            }
            if (search_engine.Equals("AltaVista"))
            {
                string sp = Convert.ToString((curPage) * 10);
                nextURL = "http://www.google.com/search?hl=en&q=" + keyWords + "&start=" + sp + "&sa=N";
            }
            return nextURL;
        }
        /// <summary>
        /// Fetches numPages Google result pages in order and collects their result links, keeping
        /// only the first appearance of each. Each page is tokenised by HtmText, its tokens are
        /// dumped to seTem.txt, and the form status is updated. A WebException ends the loop with a
        /// message box, and the links collected so far are returned.
        /// </summary>
        internal List<string> processGoogle(int numPages, String keyWords)
        {
            List<string> urls = null;
            List<string> overU = new List<string>();
            string searchURL = "http://www.google.com/search?hl=en&q=" + keyWords + "&meta=";
            // Written relative to the current directory and overwritten on every call, by every
            // engine's method.
            StreamWriter sw = new StreamWriter("seTem.txt");//test                    
            bool first = true;
            int maxpages = 0;
            string webpage = "";
            int curPage = 0;
            try
            {
                while (curPage < numPages)
                {
                    webpage = getWebPage(searchURL);
                    HtmText hpt = new HtmText(webpage);
                    List<Token> toks = hpt.getTokenList();
                    if (first)
                    {
                        // The result total is read only from the first page.
                        maxpages = getMaxPagesGoogle(toks);
                        first = false;
                    }
                    if (maxpages != 1 && maxpages <= numPages)// max pages for google is always 20
                    {
                    }
                    for (int i = 0; i < toks.Count; i++)
                    {
                        sw.WriteLine(i + ".." + toks[i].tokenName + "  text=" + toks[i].tokenText);
                    }
                    urls = hpt.getFilteredSELinks("Google");
                    for (int j = 0; j < urls.Count; j++)
                    {
                        // Keeps the first appearance of each link in the order found; links
                        // repeated on later pages are skipped.
                        if (!overU.Contains(urls[j]))
                        {
                            overU.Add(urls[j]);
                        }
                    }
                    curPage++;
                    // Invoke runs setStatus on the thread that owns the form.
                    form.Invoke(new setStatus(form.setStatus), new object[] { "Got Page " + Convert.ToString(curPage) + " Links from Google :" });//OK
                    // Each following page asks for results ten further on.
                    searchURL = getNextURL("Google", keyWords, curPage);
                }
                sw.Flush();
                sw.Close();
            }
            catch (WebException wex)
            {
                sw.Close();
                MessageBox.Show(wex.Message);
            }
            return overU;
        }

        /// <summary>
        /// Same loop as processGoogle, but the next page comes from the link whose text is "Next"
        /// instead of a computed offset. The status line is posted before curPage is incremented,
        /// so pages are reported from 0 here.
        /// </summary>
        internal List<string> processBing(int numPages, string keyWords)
        {
            List<string> urls = null;
            List<string> overU = new List<string>();
            string searchURL = "http://www.bing.com/search?q=" + keyWords;
            StreamWriter sw = new StreamWriter("seTem.txt");//test  
            bool first = true;
            int maxpages = 0;
            string webpage = "";
            int curPage = 0;
            string nextPage = "";
            try
            {
                while (curPage < numPages && !searchURL.Equals("")) //a page without a Next link ends the search
                {
                    webpage = getWebPage(searchURL);
                    HtmText hpt = new HtmText(webpage);
                    List<Token> toks = hpt.getTokenList();
                    if (first)
                    {
                        maxpages = getMaxPagesBing(toks);
                        first = false;
                    }
                    if (maxpages != 1 && maxpages <= numPages)// max pages for another  is always 20
                    {
                    }
                    for (int i = 0; i < toks.Count; i++)
                    {
                        sw.WriteLine(i + ".." + toks[i].tokenName + "  text=" + toks[i].tokenText);
                    }
                    urls = hpt.getFilteredSELinks("Bing");
                    nextPage = "";
                    List<String> nextLinks = hpt.getLinkFollowedByStringSR("Next");//returns next essearch'/search?q=as would on google
                    for (int i = 0; i < nextLinks.Count; i++)//only one really
                    {
                        string st = nextLinks[i];
                        st = st.Replace("&amp;", "&");
                        if (st.StartsWith("/search"))
                        {
                            nextPage = "http://www.bing.com";
                            nextPage += st;
                        }
                    }
                    for (int j = 0; j < urls.Count; j++)
                    {
                        if (!overU.Contains(urls[j]))
                        {
                            overU.Add(urls[j]);
                        }
                    }
                    form.Invoke(new setStatus(form.setStatus), new object[] { "Got Page " + Convert.ToString(curPage) + " Links from Bing :" });
                    curPage++;
                    searchURL = nextPage;
                }
                sw.Flush();
                sw.Close();
            }
            catch (WebException wex)
            {
                sw.Close();
                MessageBox.Show(wex.Message);
            }
            return overU;
        }
        /// <summary>
        /// Same loop as processBing, but the next link is picked by getLinkFollowedByStartStringSR
        /// and may carry an escaped target URL. A WebException is passed back to the caller instead
        /// of being shown.
        /// </summary>
        internal List<string> processYahoo(int numPages, string keyWords)
        {
            List<string> urls = null;
            List<string> overU = new List<string>();
            string searchURL = "http://search.yahoo.com/search?p=" + keyWords;
            StreamWriter sw = new StreamWriter("seTem.txt");//test  
            bool first = true;
            int maxpages = 0;
            string webpage = "";
            int curPage = 0;
            string nextPage = "";
            try
            {
                while (curPage < numPages && !searchURL.Equals("")) //a page without a Next link ends the search
                {
                    webpage = getWebPage(searchURL);
                    HtmText hpt = new HtmText(webpage);
                    List<Token> toks = hpt.getTokenList();
                    if (first)
                    {
                        maxpages = getMaxPagesYahoo(toks);
                        first = false;
                    }
                    if (maxpages != 1 && maxpages <= numPages)// max pages for another  is always 20
                    {
                    }
                    for (int i = 0; i < toks.Count; i++)
                    {
                        sw.WriteLine(i + ".." + toks[i].tokenName + "  text=" + toks[i].tokenText);
                    }
                    urls = hpt.getFilteredSELinks("Yahoo");
                    nextPage = "";
                    List<String> nextLinks = hpt.getLinkFollowedByStartStringSR("Next");//returns next essearch'/search?q=as would on google
                    for (int i = 0; i < nextLinks.Count; i++)//only one really -careful:looks back
                    {
                        string st = nextLinks[i];
                        int ovpos = st.IndexOf("/**http%3a");//because they deliver the Gooogle style search results   need to go in
                        string ovg = "";
                        if (ovpos != -1)
                        {
                            ovg = st.Substring(ovpos + 3, st.Length - ovpos - 3);
                            ovg = ovg.Replace("%3a", ":");
                            ovg = ovg.Replace("%3f", "?");
                            ovg = ovg.Replace("%26", "&");
                        }
                        else
                        {
                            ovg = st;
                        }
                        // With several Next links the last one in the list wins.
                        nextPage = ovg;
                    }
                    for (int j = 0; j < urls.Count; j++)
                    {
                        if (!overU.Contains(urls[j]))
                        {
                            overU.Add(urls[j]);
                        }
                    }
                    curPage++;
                    form.Invoke(new setStatus(form.setStatus), new object[] { "Got Page " + Convert.ToString(curPage) + " Links from Yahoo :" });//OK
                    searchURL = nextPage;
                }
                sw.Flush();
                sw.Close();
            }
            catch (WebException wex)
            {
                sw.Close();
                throw wex;
            }
            return overU;
        }
        /// <summary>
        /// Works like processYahoo; only the start URL, the page-total reader and the engine name
        /// given to getFilteredSELinks differ.
        /// </summary>
        internal List<string> processAsk(int numPages, string keyWords)
        {
            List<string> urls = null;
            List<string> overU = new List<string>();
            string searchURL = "http://www.ask.com/web?q=" + keyWords;
            StreamWriter sw = new StreamWriter("seTem.txt");//test  
            bool first = true;
            int maxpages = 0;
            string webpage = "";
            int curPage = 0;
            string nextPage = "";
            try
            {
                while (curPage < numPages && !searchURL.Equals("")) //a page without a Next link ends the search
                {
                    webpage = getWebPage(searchURL);
                    HtmText hpt = new HtmText(webpage);
                    List<Token> toks = hpt.getTokenList();
                    if (first)
                    {
                        maxpages = getMaxPagesAsk(toks);
                        first = false;
                    }
                    if (maxpages != 1 && maxpages <= numPages)// max pages for another  is always 20
                    {
                    }
                    for (int i = 0; i < toks.Count; i++)
                    {
                        sw.WriteLine(i + ".." + toks[i].tokenName + "  text=" + toks[i].tokenText);
                    }
                    urls = hpt.getFilteredSELinks("Ask");
                    nextPage = "";
                    List<String> nextLinks = hpt.getLinkFollowedByStartStringSR("Next");//returns next essearch'/search?q=as would on google
                    for (int i = 0; i < nextLinks.Count; i++)//only one really -careful:looks back
                    {
                        string st = nextLinks[i];
                        int ovpos = st.IndexOf("/**http%3a");//because they deliver the Gooogle style search results   need to go in
                        string ovg = "";
                        if (ovpos != -1)
                        {
                            ovg = st.Substring(ovpos + 3, st.Length - ovpos - 3);
                            ovg = ovg.Replace("%3a", ":");
                            ovg = ovg.Replace("%3f", "?");
                            ovg = ovg.Replace("%26", "&");
                        }
                        else
                        {
                            ovg = st;
                        }
                        nextPage = ovg;
                    }
                    for (int j = 0; j < urls.Count; j++)
                    {
                        if (!overU.Contains(urls[j]))
                        {
                            overU.Add(urls[j]);
                        }
                    }
                    curPage++;
                    form.Invoke(new setStatus(form.setStatus), new object[] { "Got Page " + Convert.ToString(curPage) + " Links from Ask :" });
                    searchURL = nextPage;
                }
                sw.Flush();
                sw.Close();
            }
            catch (WebException wex)
            {
                sw.Close();
                throw wex;
            }
            return overU;
        }
        # endregion
        //return a global list of SLs that includes dups
        private List<string> getSearchEngineLinks(string engine, int nPages)
        {
            // Joins keyWords from index 1 with '+', skipping entry 0: ["x", "used", "cars"] gives
            // "used+cars". With one entry or none the query is empty. The page count used is
            // projectData.numPagesSelected.
            string keywords = "";
            form.setStatusLabel("connecting to " + engine);
            for (int i = 1; i < projectData.keyWords.Count; i++)
            {
                if (i != projectData.keyWords.Count - 1)
                {
                    keywords += (projectData.keyWords[i] + "+");
                }
                else
                {
                    keywords += projectData.keyWords[i];
                }
            }
            // An engine name not matched here returns null, which switchOnSource skips.
            if (engine.Equals("Google"))
            {
                return processGoogle(projectData.numPagesSelected, keywords);
            }
            else if (engine.Equals("Bing"))
            {
                return processBing(projectData.numPagesSelected, keywords);
            }
            else if (engine.Equals("Yahoo"))
            {
                return processYahoo(projectData.numPagesSelected, keywords);
            }
            else if (engine.Equals("Ask"))
            {
                return processAsk(projectData.numPagesSelected, keywords);
            }
            return null;
        }
        /// <summary>
        /// Entry point for a run: resets the running totals, prime authorities and robots
        /// exclusions, crawls each start URL in turn
        /// according to the source type, and then lets the form run onReady. stopProcess is checked
        /// before each site, so after AbortProcess the remaining sites are skipped.
        /// </summary>
        internal void switchOnSource()
        {
            contactRule.setProject(projectData);
            Spider.numPagesTotal = 0;//test for multi URL case since counts global URLs
            primeUrlsAttempted.Clear();
            primeUrls.Clear();
            robotExcludes.Clear();
            if (projectData._sourceType == ProjectData.sourceType.searchEngine)
            {
                List<string> lin = new List<string>();//consolidated across all selected search engines
                form.setStatusLabel("getting the URLs from Search");
                for (int i = 0; i < projectData.searchEngines.Count; i++)
                {
                    // Entries equal to "st" are skipped here and in the URL list.
                    if (projectData.searchEngines[i].Equals("st"))
                    {
                        continue;
                    }
                    List<string> tempL = getSearchEngineLinks(projectData.searchEngines[i], projectData.numPagesSelected);
                    if (tempL != null)
                    {
                        for (int j = 0; j < tempL.Count; j++)
                        {
                            lin.Add(tempL[j]);
                        }
                    }
                }
                for (int i = 0; i < lin.Count; i++)//loop thru each URL selected ctol
                {
                    form.setStatusLabel("Crawling the " + Convert.ToString(lin[i]));
                    if (!stopProcess)
                    {
                        crawlSite(lin[i]);
                    }
                }
                // The form hears that the run is over, and Busy is cleared, whether or not gui is
                // set.
                form.Invoke(new callFormSave(form.onReady), new object[] { });
                Busy = false;
            }
            else if (projectData._sourceType == ProjectData.sourceType.URL)
            {
                form.setStatusLabel("connecting to " + projectData.startUrl);
                crawlSite(projectData.startUrl);
                form.Invoke(new callFormSave(form.onReady), new object[] { });
                Busy = false;
            }
            else if (projectData._sourceType == ProjectData.sourceType.URLList)
            {
                form.setStatusLabel("connecting..");
                List<string> lin = projectData.urlList;
                for (int i = 0; i < lin.Count; i++)//loop thru each URL selected ctol
                {
                    if (lin[i].Equals("st"))
                    {
                        continue;
                    }
                    form.setStatusLabel("Crawling " + lin[i]);
                    if (!stopProcess)
                    {
                        crawlSite(lin[i]);
                    }
                }
                form.Invoke(new callFormSave(form.onReady), new object[] { });
                Busy = false;
            }
        }
        //used for obtaining the dir and filename from the primeUrl to see if there are any clues regarding the type of page being crawled
        private List<String> getUrlParts(string url)
        {
            List<String> lls = new List<String>();
            int httpIndex = url.IndexOf("http://");
            if (httpIndex == -1)
            {
                return null;
            }
            string purl = url.Substring(7, url.Length - 7 - 1);
            char[] seps = { '.' };
            string[] prs = purl.Split(seps);
            for (int x = 0; x < prs.Length; x++)
            {
                lls.Add(prs[x]);
            }
            return lls;
        }
        //tries to skip links that contain wordlist typical to those that lead to offsite pages from natural search
        private bool listContains(List<String> A, List<String> B)
        {
            // True when any element of A appears in B, but only when B has more than one entry; a
            // B with one entry or none never matches.
            for (int i = 0; i < A.Count; i++)
            {
                if (B.Count > 1 && B.Contains(A[i]))
                {
                    return true;
                }
            }
            return false;
        }
        //skips bin files and images
        string getExtension(string link)
        {
            int pos = link.LastIndexOf('/');
            if (pos != -1)
            {
                string d = link.Substring(pos + 1, link.Length - pos - 1);
                pos = d.LastIndexOf('.');
                if (pos != -1)
                {
                    d = d.Substring(pos + 1, d.Length - pos - 1);//skip the .
                    return d;
                }
            }
            return "none";
        }
        //return  if the URL can be crawled based on the robots exclusion
        private bool checkRobotOK(string lnk)
        {
            string auth = myHTTPWR.getAuthority(lnk);
            string excl = "";
            char[] seps = { ':' };
            if (!robotExcludes.TryGetValue(auth, out excl))
            {
                return true;
            }
            if (excl.Equals(""))
            {
                return true;
            }
            if (excl.Equals("/"))
            {
                return false;
            }
            string[] exclArr = excl.Split(seps);
            for (int i = 0; i < exclArr.Length; i++)
            {
                if (lnk.IndexOf(exclArr[i]) != -1)//there should be a way to compare since this looks for a substring
                {
                    return false;
                }
            }
            return true;
        }
        private string getEmailDomain(string email)
        {
            char[] delim = { '@' };
            string[] segs = email.Split(delim);
            string domain = "";
            if (segs.Length == 2)
            {
                domain = segs[1].Trim().ToLower();
            }
            return domain;
        }
        private void addToDomains(List<List<string>> domains, string email)
        {
            string intToken = getEmailDomain(email);
            bool domainAdded = true;
            for (int i = 0; i < domains.Count; i++)
            {
                string intLtoken = getEmailDomain(domains[i][0]);
                if (intLtoken.Equals(intToken))
                {
                    domains[i].Add(email);
                    domainAdded = false;
                    break;
                }
            }
            if (domainAdded)//add global
            {
                List<string> list1 = new List<string>();
                list1.Add(email);
                domains.Add(list1);
            }
        }
        /// <summary>
        /// pageTitle ignore if null and just 1 if no selection  
        /// </summary>
        /// <param name="raw"></param>
        /// <param name="pageTitle"></param>
        /// <returns></returns>
        private string getFilteredEmail(String raw, string pageTitle)
        {
            // Takes the worker's '^^~'-separated label/value text, keeps every non-e-mail pair
            // unchanged, and runs the e-mail values through the user's rules before appending the
            // survivors as "E-Mail" pairs. Returns an empty string for null input or when the
            // page-title filter rejects the page.
            if (raw == null)
            {
                return "";
            }
            // Even positions are labels and odd positions their values. RemoveEmptyEntries drops
            // the empty pieces that joined parts leave; processWebPage leaves the Meta pair out of
            // a page without meta tags, so no empty meta value shifts the later pieces.
            string[] emails = raw.Split(new String[] { "^^~" }, StringSplitOptions.RemoveEmptyEntries);
            List<string> emailOnlyVec = new List<string>();
            List<String> useful = new List<String>();//vector of strings that are just emails in the domain of urls and filtered also remove dups within page
            List<String> rTemp = new List<String>();
            string curLink = "";//use to compare with the address email domain
            StringBuilder result = new StringBuilder();//the pairs returned
            bool gotEmailLabel = false;
            bool gotLink = false;
            for (int i = 0; i < emails.Length; i++)
            {
                if ((i % 2) == 0)//label type has no trailing ^^~  its a link
                {
                    if (emails[i].Equals("E-Mail"))
                    {
                        gotEmailLabel = true;
                        gotLink = false;
                    }
                    if (emails[i].Equals("Url"))
                    {
                        gotLink = true;
                        gotEmailLabel = false;
                    }
                    // The "E-Mail" label is held back here; surviving addresses are written with
                    // their own labels at the end.
                    if (!gotEmailLabel)
                    {
                        result.Append(emails[i] + "^^~");
                    }
                }
                else if ((i % 2) == 1)
                {
                    if (gotEmailLabel)
                    {
                        emailOnlyVec.Add(emails[i]);
                        gotEmailLabel = false;
                    }
                    else if (gotLink)
                    {
                        // The page URL value is remembered for the domain match further down and
                        // still kept in the output.
                        curLink = emails[i];
                        result.Append(emails[i] + "^^~");
                        gotLink = false;
                    }
                    else
                    {
                        result.Append(emails[i] + "^^~");
                    }
                }
            }
            //Remove dups that are now in the list
            int x = 0;
            // Removes later copies in place and keeps the first, so [a, b, a, c, b] becomes [a, b,
            // c]; x advances only when nothing was removed, because RemoveAt shifts the next item
            // into slot x.
            for (int j = 0; j < emailOnlyVec.Count && emailOnlyVec.Count != 0; j++)
            {
                string firstOf = emailOnlyVec[j];
                x = j + 1;
                while (x < emailOnlyVec.Count && emailOnlyVec.Count != 0)
                {
                    if (firstOf.Equals(emailOnlyVec[x]))
                    {
                        emailOnlyVec.RemoveAt(x);
                    }
                    else
                    {
                        x++;
                    }
                }
            }
            //pagetitle type check here
            if(projectData.pageTitleWords.Count > 1)//0 is empty filter on pagetitle for now only one
            {
                // The page passes when its title contains any configured word, ignoring case;
                // otherwise the whole result, non-e-mail fields included, is dropped.
                bool foundWord = false;
                for (int i = 1; i < projectData.pageTitleWords.Count; i++)//skip 0
                {
                    string tword = projectData.pageTitleWords[i].Trim().ToLower();
                    if (pageTitle.Trim().ToLower().IndexOf(tword) != -1)
                    {
                        foundWord = true;
                        break;
                    }
                }
                if (!foundWord)
                {
                    return "";
                }
            }        
            // Each rule below collects its survivors in gD and copies them back into emailOnlyVec,
            // so the next rule sees only what passed.
            List<String> gD = new List<String>();//enters emails in the domain of the Page URL based on specified settings
            ///filtering rules
            ///remove emails if they are not in the domain of the page URL
            if (projectData.noInDomainWords.Count > 1)
            {
                // Keeps addresses whose domain contains none of the words; the domain is
                // lower-cased by getEmailDomain and the word here, so case is ignored.
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    for (int k = 1; k < projectData.noInDomainWords.Count; k++)
                    {
                        if (getEmailDomain(emailOnlyVec[i]).IndexOf(projectData.noInDomainWords[k].Trim().ToLower()) != -1)//case incensitive For yahoo.com as well as yahoo.COM
                        {
                            break;//holds an excluded word
                        }
                        if (k == projectData.noInDomainWords.Count - 1)
                        {
                            gD.Add(emailOnlyVec[i]);//lacks every word
                        }
                    }
                }
                emailOnlyVec.Clear();
                for (int i = 0; i < gD.Count; i++)
                {
                    emailOnlyVec.Add(gD[i]);//transfer back there
                }
                gD.Clear();
            }
            ///remove if exluded words are not in the wholeaddress
            if (projectData.noInAddressWords.Count > 1)
            {
                // Keeps addresses that contain none of the words anywhere; only the word is
                // lower-cased here.
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    for (int k = 1; k < projectData.noInAddressWords.Count; k++)
                    {
                        if (emailOnlyVec[i].IndexOf(projectData.noInAddressWords[k].Trim().ToLower()) != -1)
                        {
                            break;//holds an excluded word
                        }
                        if (k == projectData.noInAddressWords.Count - 1)
                        {
                            gD.Add(emailOnlyVec[i]);//lacks every word
                        }
                    }
                }
                emailOnlyVec.Clear();
                for (int i = 0; i < gD.Count; i++)
                {
                    emailOnlyVec.Add(gD[i]);//transfer back there
                }
                gD.Clear();
            }
            ///remove emails that are not in the whole address
            if (projectData.AddressMustWords.Count > 1)
            {
                // Keeps an address that contains at least one of the words; the break adds it once
                // even when several match.
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    for (int k = 1; k < projectData.AddressMustWords.Count; k++)
                    {
                        if (emailOnlyVec[i].IndexOf(projectData.AddressMustWords[k].Trim().ToLower()) != -1)
                        {
                            gD.Add(emailOnlyVec[i]);
                            break;
                        }
                    }
                }
                emailOnlyVec.Clear();
                for (int i = 0; i < gD.Count; i++)
                {
                    emailOnlyVec.Add(gD[i]);//transfer back there
                }
                gD.Clear();
            }
            /// END FILTERING RULES 
            if (projectData.noDuplicateUrlDomains)//use first always so simple remove the 2nd one and rest
            {
                // Keeps only the first address that survived the rules and returns at once,
                // skipping the URL-domain and per-domain steps; this pair gets no trailing
                // separator.
                if (emailOnlyVec.Count > 0)
                {
                    result.Append("E-Mail" + "^^~" + emailOnlyVec[0].Trim());
                }              
                return result.ToString();//just return since processing done all others dont matter
            }
            if (projectData.emailToMatchUrlDomain)
            {
                string auth = myHTTPWR.getAuthority(curLink);
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    string tDomain = getEmailDomain(emailOnlyVec[i]);
                    if (auth.ToLower().IndexOf(tDomain) != -1)
                    {
                        gD.Add(emailOnlyVec[i]);
                    }
                }
                emailOnlyVec.Clear();
                for (int i = 0; i < gD.Count; i++)
                {
                    emailOnlyVec.Add(gD[i]);//transfer back there
                }
                gD.Clear();
            }
            //make new vector of vector 
            if (projectData.noDuplicateDomains)//always 2 for now
            {
                // Picks addresses per domain bucket. A bucket whose domain ends with an
                // exceptMailServices entry is kept whole. Otherwise, for a bucket of two or more
                // with preferred words set, every address containing a preferred word is kept, or
                // the first address if none does; in all other cases the bucket's first address is
                // kept.
                List<List<string>> buckets = new List<List<string>>();//vector of buckets
                List<string> keptEmails = new List<string>();
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    addToDomains(buckets, emailOnlyVec[i]);
                }
                for (int i = 0; i < buckets.Count; i++)
                {
                    bool gotLucky = false;
                    if (projectData.exceptMailServices.Count > 1)//pick a good mail service - sort and thru taking the first one anyway at end if none have been done
                    {
                        for (int k = 1; k < projectData.exceptMailServices.Count; k++)//imprved better match-of-choices
                        {
                            if (getEmailDomain(buckets[i][0]).EndsWith(projectData.exceptMailServices[k].Trim().ToLower()))
                            {
                                for (int j = 0; j < buckets[i].Count; j++)
                                {
                                    keptEmails.Add(buckets[i][j]);
                                }
                                gotLucky = true;
                            }
                        }
                    }
                    if (!gotLucky)//secondly filter for perferred words in the email
                    {
                        if (projectData.preferredWordsList.Count > 1 && !gotLucky)
                        {
                            if (buckets[i].Count > 1)//give user control
                            {
                                for (int j = 1; j < projectData.preferredWordsList.Count; j++)//remcmbr first one is useless
                                {
                                    string userPrefWord = projectData.preferredWordsList[j];//better match security the later the better         
                                    for (int k = 0; k < buckets[i].Count; k++)
                                    {
                                        if (buckets[i][k].IndexOf(userPrefWord) != -1)
                                        {
                                            keptEmails.Add(buckets[i][k]);
                                            gotLucky = true;
                                        }
                                    }
                                }
                                if (!gotLucky)//so we have a welll sorted list take the first one only
                                {
                                    keptEmails.Add(buckets[i][0]);//first one should be the first match
                                }
                            }
                            else if (!gotLucky)
                            {
                                keptEmails.Add(buckets[i][0]);
                                gotLucky = true;
                            }
                        }
                        else if (!gotLucky)//take the only one since there is NO additional filter
                        {
                            keptEmails.Add(buckets[i][0]);
                            gotLucky = true;
                        }
                    }

                }
                for (int i = 0; i < keptEmails.Count; i++)
                {
                    // Each kept address is written as "E-Mail^^~address^^~", the same shape as the
                    // other pairs in result.
                    result.Append("E-Mail" + "^^~" + keptEmails[i]+"^^~");
                }
            }
            else
            {
                for (int i = 0; i < emailOnlyVec.Count; i++)
                {
                    result.Append("E-Mail" + "^^~" + emailOnlyVec[i]+"^^~");
                }
                
            }
            return result.ToString();

        }
        /// <summary>
        /// only return true for links off abosite otherwise false
        /// also check for the user requested every page offsite
        /// this is not for links checking within the nextQ but to omit a single link on a page of being processed
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        private bool isOffsiteLink(string link, string primeUrl)
        {
            // Marks pages from which no offsite links should be taken. A null link counts as
            // offsite. The authority comparison with primeUrl is returned only when offsite
            // retrieval is by page count (retreiveByDepthOff false) and offsitePageOnce is set;
            // every other case returns false.
            if (link == null)
            {
                return true;
            }
            string linkAuth = myHTTPWR.getAuthority(link);
            bool cIsOffsite = false;
            bool rOffP = false;
            if (projectData.retreiveByDepthOff)
            {
                rOffP = false;
            }
            else
            {
                rOffP = true;
            }
            if (linkAuth.Equals(primeUrl))//is inside the website-offsite
            {
                cIsOffsite = false;
            }
            else
            {
                cIsOffsite = true;
            }
            if (rOffP)// offsited link accessed once
            {
                if (projectData.offsitePageOnce)
                {
                    return cIsOffsite;
                }
            }
            return false;//do normal crawl
        }
        /// <summary>
        /// Return if this is an 'offsite page'
        /// Just used to determine the a QUEUE of Pages to be crawled
        /// else NO PAGES would be Q'd
        /// </summary>
        /// <param name="link"></param>
        /// <param name="primeUrl"></param>
        /// <returns></returns>
        private bool isPlainOffsiteLink(string link, string primeUrl)
        {
            // Offsite means the link's authority differs from primeUrl, which already holds an
            // authority, so it is compared as it is.
            string linkAuth = myHTTPWR.getAuthority(link);
            bool cIsOffsite = false;
            if (linkAuth.Equals(primeUrl))//is inside the website-offsite
            {
                cIsOffsite = false;
            }
            else
            {
                cIsOffsite = true;
            }
            return cIsOffsite;
        }
        private bool isSecondOffset(string link, string Url)
        {
            // Compares the authorities of a link and of the page it was found on; crawlSite uses
            // it to refuse links that lead from an offsite page on to yet another site.
            string linkAuth = myHTTPWR.getAuthority(link);
            string urlAuth = myHTTPWR.getAuthority(Url);
            bool linkIsOffsite = false;
            if (linkAuth.Equals(urlAuth))//is inside the website-offsite
            {
                linkIsOffsite = false;
            }
            else
            {
                linkIsOffsite = true;
            }
            return linkIsOffsite;
        }
        //return if it should put in NextQ for further processing -factor in other metrics into here
        private bool filterNextQ(ProjectData projectData, string link, string primeUrl, int d)
        {
            // Decides whether a link found at depth d goes into nextQ. Offsite links are refused
            // unless followOffsiteLinks is set, and links containing "javascript" or "mailto"
            // anywhere are refused.
            string linkAuth = myHTTPWR.getAuthority(link);
            bool cIsOffsite = false;
            if (linkAuth.Equals(primeUrl))//is inside the website-offsite
            {
                cIsOffsite = false;
            }
            else
            {
                cIsOffsite = true;
            }
            if (!projectData.followOffsiteLinks)//these jobs are exclusive and if there are no conditions in each then dont spread all over offsite use limit the depth
            {
                if (cIsOffsite)
                {
                    return false;//not offsite
                }
            }
            //want to use regex but tis slow -simple filters start
            if (link.IndexOf("javascript") != -1)
            {
                return false;
            }
            if (link.IndexOf("mailto") != -1)
            {
                return false;
            }
            if (!link.StartsWith("http://"))
            {
                return false;
            }
            if (!cIsOffsite)
            {
                // Onsite links are refused when the prime URL's dot-separated parts hit
                // urlOutWords, when the link's extension is in avoidBinFile, or when the
                // lower-cased link contains any avoidSiteWords entry from index 1 on.
                List<String> primeInfo = getUrlParts(primeUrl);
                if (listContains(primeInfo, projectData.urlOutWords))
                {
                    return false;
                }
                if (projectData.avoidBinFile.Contains(getExtension(link)))
                {
                    return false;
                }
                for (int j = 1; j < projectData.avoidSiteWords.Count; j++)//avoid these words in the site
                {
                    string tg = projectData.avoidSiteWords[j].ToLower();
                    if ((link.ToLower().IndexOf(tg)) != -1)
                    {
                        return false;
                    }
                }
            }
            else//IS OFFSITE
            {
                // Automatic mode accepts every offsite link that got this far, without touching
                // the offsite counter.
                if (projectData.crawlModeAuto)
                {
                    return true;
                }
                if (projectData.retreiveByDepthOff)
                {
                    // Depth mode refuses once d exceeds retreivalDepthOff by more than one: with
                    // retreivalDepthOff 2, d 3 passes and d 4 is refused.
                    if (d - projectData.retreivalDepthOff > 1)
                    {
                        return false;
                    }
                }
                else if (!projectData.retreiveByDepthOff)//max number of pages from link not domain
                {
                    // Page-count mode compares the counter before the increment below, so links
                    // keep passing while numOffsitePages is not above exactNumPagesOff.
                    if (numOffsitePages > projectData.exactNumPagesOff)
                    {
                        return false;
                    }
                }
                // Counts every accepted offsite link in depth mode and page-count mode alike.
                numOffsitePages++;
            }
            return true;
        }
        /// <summary>
        /// These are the must words that are on teh page
        /// </summary>
        /// <param name="tsw"></param>
        private void fillTextFilterWords(myHTTPWR tsw)
        {
            //pageMustWords is global
            if (projectData.pageMustWords.Count == 0)
            {
                // An empty list leaves the worker's settings as they were.
                return;
            }
            // Copies the AND/OR choice and every must word onto the worker, trimmed; unlike the
            // other word lists, index 0 is copied too.
            if (projectData.pageFilterTextConditionOr)
            {
                tsw.pageFilterTextConditionOr = true;
            }
            else
            {
                tsw.pageFilterTextConditionOr = false;
            }

            for (int i = 0; i < projectData.pageMustWords.Count; i++)
            {
                tsw.pageMustWords.Add(projectData.pageMustWords[i].Trim());
            }

        }
         private void fillContext(myHTTPWR tsw)
         {
            // Copies the context texts of the chosen match mode onto the worker: Equal wins over
            // Start, Start over Contains, and with none set the worker is left unchanged. Each
            // value is split on CR and LF and the empty piece between "\r\n" is dropped, so
            // "a\r\nb" adds "a" and "b".
            char[] delimChar = { '\r', '\n' };
            if (projectData.ContextEqualOn)
            {
                tsw.ContextContainsOn = false;
                tsw.ContextEqualOn = true;
                tsw.ContextStartOn = false;
                string[] segs1 = projectData.ContextInner.Split(delimChar);
                for (int i = 0; i < segs1.Length; i++)
                {
                    if(!segs1[i].Equals(""))
                        tsw.ContextInner.Add(segs1[i]);
                }
                string[] segs2 = projectData.ContextLeft.Split(delimChar);
                for (int i = 0; i < segs2.Length; i++)
                {
                    if (!segs2[i].Equals(""))
                        tsw.ContextLeft.Add(segs2[i]);
                }
                string[] segs3 = projectData.ContextRight.Split(delimChar);
                for (int i = 0; i < segs3.Length; i++)
                {
                    if (!segs3[i].Equals(""))
                        tsw.ContextRight.Add(segs3[i]);
                }
            }
            else if (projectData.ContextStartOn)
            {
                tsw.ContextContainsOn = false;
                tsw.ContextEqualOn = false;
                tsw.ContextStartOn = true;
                string[] segs1 = projectData.ContextInnerSt.Split(delimChar);
                for (int i = 0; i < segs1.Length; i++)
                {
                    if (!segs1[i].Equals(""))
                        tsw.ContextInner.Add(segs1[i]);
                }
                string[] segs2 = projectData.ContextLeftSt.Split(delimChar);
                for (int i = 0; i < segs2.Length; i++)
                {
                    if (!segs2[i].Equals(""))
                        tsw.ContextLeft.Add(segs2[i]);
                }
                string[] segs3 = projectData.ContextRightSt.Split(delimChar);
                for (int i = 0; i < segs3.Length; i++)
                {
                    if (!segs3[i].Equals(""))
                        tsw.ContextRight.Add(segs3[i]);
                }
            }
            else if (projectData.ContextContainsOn)
            {
                tsw.ContextContainsOn = true;
                tsw.ContextEqualOn = false;
                tsw.ContextStartOn = false;
                string[] segs1 = projectData.ContextInnerCo.Split(delimChar);
                for (int i = 0; i < segs1.Length; i++)
                {
                    if (!segs1[i].Equals(""))
                        tsw.ContextInner.Add(segs1[i]);
                }
                string[] segs2 = projectData.ContextLeftCo.Split(delimChar);
                for (int i = 0; i < segs2.Length; i++)
                {
                    if (!segs2[i].Equals(""))
                        tsw.ContextLeft.Add(segs2[i]);
                }
                string[] segs3 = projectData.ContextRightCo.Split(delimChar);
                for (int i = 0; i < segs3.Length; i++)
                {
                    if (!segs3[i].Equals(""))
                        tsw.ContextRight.Add(segs3[i]);
                }
                  
            }

        }
        /// <summary>
        /// Fragments within the webpage (#section49) are treated just like page even though the server only ever gives a single page
        /// remove it and add only the first 
        /// </summary>
        /// <param name="link"></param>
        /// <returns></returns>
        private string removeFragmentFromURL(string link)
        {
            int pos = link.IndexOf('#');
            if (pos == -1)
            {
                return link;
            }
            return link.Substring(0, pos);
        }
        /// <summary>
        /// Crawls one start URL breadth-first. Each outer pass is a depth: links from nextQ move
        /// into curQ, then batches of up to numThreads workers, or the pages still owed in
        /// page-count mode, fetch curQ entries and their links are filtered into nextQ. Returns
        /// when both queues are empty, when a batch cannot start, when the page quota is met or
        /// after the last depth.
        /// </summary>
        internal void crawlSite(string startUrl)
        {
            // init clears per-site state but keeps robots exclusions and prime authorities from
            // earlier sites of the run.
            init();//clean out all variables for repeat visits
            Busy = true;
            fo.WriteLine("crawl started" + startUrl);
            primeUrl = myHTTPWR.getAuthority(startUrl);
            if (!primeUrlsAttempted.Contains(primeUrl))//add primes regardless of mode
            {
                primeUrlsAttempted.Add(primeUrl);
            }
            // With the robots protocol on, only the site's robots.txt is queued at first; the
            // start URL is added once that result has been handled, and only if the exclusions
            // allow it.
            if (projectData.followRobotsProtocol)
            {
                curQ.Enqueue(primeUrl + "robots.txt");
            }
            else
            {
                curQ.Enqueue(startUrl);
            }
            bool robotTxtIn = false;//has the robots file been put in 
            int noThread = projectData.numThreads;
            int size = 0;
            int timeout = projectData.maxCrawlTime * 1000;
            // The time limit counts from the start of this site.
            startCrawlClock();
            int maxDepth = 1000;//user choice if non then 1K (10 in 2.0)
            int curPages = 0;
            // Page-count mode limits the crawl to exactNumPages successful non-txt fetches and
            // caps the depth at 10; depth mode uses retreivalDepth, with 0 meaning 1000.
            bool numPagesMode = false;//if this is true then limit to the exact number of pages requests
            if (!projectData.retreiveByDepth)
            {
                maxDepth = 10;//modified from 1.5
                numPagesMode = true;
            }
            else
            {
                maxDepth = projectData.retreivalDepth;
            }
            if (maxDepth == 0)//if option not selected for depth
            {
                maxDepth = 1000;
            }
            int spiDepth = 0;//1 means internal and 2 means external and so on and so forth to n retreival depth
            // Depths run from 0 to maxDepth inclusive, so retreivalDepth 2 gives the passes 0, 1
            // and 2.
            while (spiDepth <= maxDepth)
            {
                while (nextQ.Count != 0)
                {
                    // Moves the links gathered during the last depth into curQ. A new authority
                    // first gets its robots.txt queued, ahead of its page; fragments are cut, and
                    // entries of 7 characters or fewer, or already visited, are dropped.
                    string rcurl = (string)nextQ.Dequeue();
                    string rPrimeurl = myHTTPWR.getAuthority(rcurl);
                    if (!primeUrls.contains(rPrimeurl))
                    {
                        primeUrls.Add(rPrimeurl);//add the visited domain
                        curQ.Enqueue(rPrimeurl + "robots.txt");//but its only gets put in if the Q is empty
                    }
                    rcurl = removeFragmentFromURL(rcurl);
                    if (rcurl.Length > 7 && !visitedUrls.Contains(rcurl))
                    {
                        curQ.Enqueue(rcurl);
                    }
                }
                nextQ.Clear();
                fo.WriteLine(nextQ.Count + " --------------remove and start next depth current depth==" + spiDepth);
                fo.WriteLine(curQ.Count + "-----<--curQ size----------vistited url count==" + visitedUrls.Count);
                // Each iteration schedules and waits for one batch; it repeats until curQ is
                // empty.
                while (curQ.Count != 0)
                {
                    // Taken before visited entries are skipped; it is the divisor for the batch
                    // progress figure.
                    int startScheduleSize = curQ.Count;
                    int ctg = 0;
                    // Drops already-visited URLs from the head of curQ. If curQ runs dry while
                    // nextQ holds links, the loop exits with an empty batch so this depth can end;
                    // with both queues empty the crawl of this site returns after logging the
                    // visited list.
                    while (true)
                    {
                        if (curQ.Count == 0)
                        {
                            if (nextQ.Count != 0)//need to break and take the new nextQ
                            {
                                break;
                            }
                            for (int i = 0; i < visitedUrls.Count; i++)
                            {
                                fo.WriteLine("visited " + visitedUrls[i]);
                            }
                            return;
                        }
                        string rtcurl1 = (string)curQ.Peek();
                        if (!visitedUrls.Contains(rtcurl1))
                        {
                            break;
                        }
                        curQ.Dequeue();
                    }
                    if (!numPagesMode)
                    {
                        // Batch size is the smaller of curQ's length and the thread count, e.g. 3
                        // queued with 8 threads gives 3 workers.
                        size =
                            (curQ.Count < noThread) ? curQ.Count : noThread;//we dont want to work with more than the size available
                        // 2 is not good too small optimal is relative to the system
                    }
                    else//a change to this - we just used the exact num of pages since it really should be exact as asked
                    {
                        // Page-count mode schedules no more than the pages still owed:
                        // exactNumPages 20, curPages 17 and 10 queued give a batch of 3. When
                        // nothing is owed the batch loop ends and the check after it stops the
                        // crawl.
                        if (curQ.Count > 0)
                        {
                            size =
                                (projectData.exactNumPages - curPages < curQ.Count) ? projectData.exactNumPages - curPages : curQ.Count;//we need this to loop thru last Qs properly
                        }
                        else if (projectData.exactNumPages - curPages == 0)
                        {
                            size = 0;//just wait threads to finish
                            noNewThread = true;
                        }
                        else
                        {
                            size = 1;//last page
                        }
                        if (projectData.exactNumPages - curPages == 0)
                        {
                            break;
                        }
                    }
                    // Worker and thread arrays are rebuilt for every batch, so AbortProcess and
                    // AbortAllThreads reach only the current batch's threads.
                    tsw = new myHTTPWR[size];//an array of classes that run inthe threads
                    ThreadStart[] tstart = new ThreadStart[size];//an array of thread pointers
                    if (!noNewThread)
                    {
                        tst = new Thread[size];//an array of threads to run the above classes
                    }
                    else
                    {
                        MessageBox.Show("Aborting new jobs");
                    }
                    fo.WriteLine("site time=" + siteTimedOut);
                    // A timed-out site or a blocked start ends this crawl before any worker runs.
                    if (!siteTimedOut && !noNewThread)//halt
                    {
                        for (int i = 0; i < size; i++)//crawl thru more than one website/domain simultaneously
                        {
                            tsw[i] = new myHTTPWR();//just a variable keep around
                            if (curQ.Count > 0)
                            {
                                lock (curQ)
                                {
                                    tsw[i].url = (string)curQ.Dequeue();
                                }
                                lock (fo)
                                {
                                    fo.WriteLine(i + " Schedule n= " + Convert.ToString(size) + " url=" + tsw[i].url);
                                }
                            }
                            // noOffsiteLinks tells the worker not to take offsite links from this
                            // page (see isOffsiteLink); isOffsiteLink records that the page itself
                            // lies outside primeUrl, which the link step below uses.
                            if (isOffsiteLink(tsw[i].url, primeUrl))
                            {
                                tsw[i].noOffsiteLinks = true;
                            }
                            else
                            {
                                tsw[i].noOffsiteLinks = false;
                            }
                            if (isPlainOffsiteLink(tsw[i].url, primeUrl))
                            {
                                tsw[i].isOffsiteLink = true;
                            }
                            else
                            {
                                tsw[i].isOffsiteLink = false;
                            }
                            // Only the first two workers' URLs are shown on the form.
                            if (i == 0 && gui)
                            {
                                form.curURL1.Invoke(new setDisplayLurl1(form.setDisplayLurl1), new object[] { "process " + tsw[i].url });//test
                            }
                            if (i == 1 && gui)
                            {
                                form.curURL2.Invoke(new setDisplayLurl2(form.setDisplayLurl2), new object[] { "process " + tsw[i].url });//test
                            }
                            // All workers share the one visited set by reference.
                            tsw[i].urlsDone = visitedUrls;
                            tsw[i].done = false;
                            if (projectData.useBasicAuth)
                            {
                                tsw[i].useBasicAuth = true;
                            }
                            else
                            {
                                tsw[i].useBasicAuth = false;
                            }
                            tsw[i].userName = projectData.userName;
                            tsw[i].userPwd = projectData.userPwd;
                            tsw[i].userNameProxy = projectData.userNameProxy;
                            tsw[i].userPwdProxy = projectData.userPwdProxy;
                            if (!projectData.noProxy)//DI
                            {
                                tsw[i].useProxy = true;
                            }
                            else
                            {
                                tsw[i].useProxy = false;
                            }
                            tsw[i].proxyAdd = projectData.AddressProxy;
                            // Convert.ToInt32 throws FormatException when the proxy port text is
                            // not a number, which ends this call.
                            tsw[i].portProxy = Convert.ToInt32(projectData.PortProxy);
                            tsw[i].contactRule = contactRule;



                            if (projectData._chkMeta)
                            {
                                tsw[i]._chkMeta = true;
                            }
                            else
                            {
                                tsw[i]._chkMeta = false;
                            }
                            if (projectData._chkPageText)
                            {
                                tsw[i]._chkPageText = true;
                            }
                            else
                            {
                                tsw[i]._chkPageText = false;
                            }
                            if (projectData._chkUrl)
                            {
                                tsw[i]._chkUrl = true;
                            }
                            else
                            {
                                tsw[i]._chkUrl = false;
                            }
                            if (projectData.lastPageMod.Year != 2004)//date set
                            {
                                tsw[i].useDate = true;
                                tsw[i].lastPageMod = projectData.lastPageMod;
                            }
                            fillContext(tsw[i]);
                            fillTextFilterWords(tsw[i]);
                            if (projectData.opModeNative)
                            {
                                tsw[i].mode = myHTTPWR.opMode.native;
                            }
                            else
                            {
                                tsw[i].mode = myHTTPWR.opMode.Structured;
                            }
                            tsw[i].extractionSelectNum = projectData.selectedFunction;
                            tsw[i].logger = fo;//test
                            tstart[i] = new ThreadStart(tsw[i].processWebPage);
                            tst[i] = new Thread(tstart[i]);
                        }
                        // Threads are started only after every worker is configured, so no worker
                        // runs while others are still being set up.
                        for (int i = 0; i < size; i++)
                        {
                            tst[i].Start();
                        }
                    }
                    else
                    {
                        string seconds = Convert.ToString(counts);
                        string time = Convert.ToString(timeout);
                        for (int i = 0; i < visitedUrls.Count; i++)
                        {
                            fo.WriteLine("visited " + visitedUrls[i]);
                        }
                        return;
                    }
                    bool qDone = true;
                    sessionData temp = new sessionData();
                    // Polls the workers until all report done. A pass stops at the first
                    // unfinished worker and starts again from worker 0; finished workers before it
                    // are recorded once, guarded by the visited set, and their links are filtered
                    // once, since the link step empties them.
                    do
                    {
                        // On the time limit the running threads are aborted and polling ends;
                        // workers not yet recorded are left out. The status line is set only in
                        // single-URL mode.
                        if (siteTimedOut)
                        {
                            if (projectData._sourceType == ProjectData.sourceType.URL)
                            {
                                form.setStatusLabel("crawl Time Over:Aborting;Please Wait");
                                //we dont want to do this for search engine mode
                            }
                            fo.WriteLine("AbortAllThreads!!!!!!!!!!!!!!!");
                            AbortAllThreads();//we want to still complete the current page tho
                            Busy = false;
                            break;
                        }
                        for (int i = 0; i < size; i++)
                        {
                            if (tsw[i] != null)
                            {
                                if (!tsw[i].done)
                                {
                                    qDone = false;//loop stopper
                                    break;
                                }
                                if ((tsw[i].url != null) && (!visitedUrls.Contains(tsw[i].url)))
                                {
                                    // Recording the URL first means later passes skip this block
                                    // for the same worker.
                                    visitedUrls.Add(tsw[i].url);//true for file too
                                    temp.size = tsw[i].content_length;//does not viualize for MIME_BIN anyway almost as high as possible is the correct view
                                    temp.url = tsw[i].url;
                                    if (tsw[i].doneOK)
                                    {
                                        temp.status = "OK";
                                        // Only successful fetches count toward the page quota, and
                                        // URLs ending in "txt", such as robots.txt, are left out.
                                        if (numPagesMode)
                                        {
                                            if (!tsw[i].url.EndsWith("txt"))
                                            {
                                                curPages++;
                                            }
                                        }
                                    }
                                    else if (!tsw[i].doneOK)
                                    {
                                        temp.status = tsw[i].errorMsg;
                                    }
                                    try//some times it is ""
                                    {
                                        // content_length is text; null and "-1" add nothing, and
                                        // text that does not parse adds 1000 through the catch.
                                        if (tsw[i].content_length != null && !tsw[i].content_length.Equals("-1"))
                                        {
                                            recdBytes += Convert.ToInt32(tsw[i].content_length);//not in orders or sequence               
                                        }
                                    }
                                    catch (Exception eee) // -1
                                    {
                                        recdBytes += 1000;
                                    }
                                    float recdKB = recdBytes / 1000f;//just some stats
                                    // Float division: while counts is still 0 the speed becomes
                                    // infinity or NaN instead of throwing.
                                    float speed = recdKB / counts;//kb /sec
                                    if (gui)
                                        form.labelCurSpeed.Invoke(new setSpeed(form.setSpeed), new object[] { Convert.ToString(speed) });
                                    try
                                    {
                                        if (gui)
                                            form.sessionData.Invoke(new setSession(form.setSessionGrid), new object[] { temp });//updates the session grid
                                        string partIs = "";
                                        string partIsOut = tsw[i].trans;
                                        // The page title is passed so the title word filter can
                                        // drop the whole page.
                                        partIs = getFilteredEmail(partIsOut,tsw[i].pageTitle);
                                        int lpos = 0;
                                        int curpos = 0;
                                        // Counts the "E-Mail" labels left after filtering:
                                        // "E-Mail^^~a^^~E-Mail^^~b^^~" adds 2. Once IndexOf
                                        // returns -1 the loop test ends the count.
                                        while (!partIs.Equals("") && lpos != -1)
                                        {
                                            lpos = partIs.IndexOf("E-Mail", curpos);
                                            if (lpos != -1)
                                            {
                                                emailIDsGot++;
                                            }
                                            curpos = lpos + 6;
                                        }
                                        // Non-empty filtered text that is not CSV goes to the
                                        // extraction grid; otherwise, when the worker's raw output
                                        // starts with "CSV", it is split into rows for the CSV
                                        // table.
                                        if (gui && partIs != null && !partIs.Equals("") && !partIs.StartsWith("CSV:"))
                                        {
                                            form.extractionData.Invoke(new setResult(form.setResult), new object[] { partIs });//extracted results go to grid if any
                                        }
                                        else if (partIsOut != null && partIsOut.StartsWith("CSV"))//new mode CSV 2011
                                        {
                                            partIs = partIsOut;              
                                            //parse the whole string into 2D grid
                                            int lpos1 = 0;
                                            int curpos1 = 0;
                                            string toSet = "";
                                            // Sends each CRLF-terminated line and then the
                                            // remainder: "CSV:a,b\r\nc,d" gives toParse
                                            // "a,b\r\nc,d" and the rows "a,b" and "c,d".
                                            string toParse = partIs.Substring(4, partIs.Length - 4);//Remove the prefix CSV:
                                            //since we only have newlines as field separator it works
                                            while (true)
                                            {
                                                lpos1 = toParse.IndexOf("\r\n", curpos1);//2 chars
                                                if (lpos1 == -1)
                                                {
                                                    break;
                                                }
                                                toSet = toParse.Substring(curpos1, lpos1 - curpos1);
                                                if (gui)
                                                    form.CSVTableData.Invoke(new setCSVResult(form.setCSVResult), new object[] { toSet });
                                                if (lpos1 >= toParse.Length - 2)//\r\n at the very end so we are done
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    curpos1 = lpos1 + 2;
                                                }
                                            }
                                            //do it once for the end part
                                            toSet = toParse.Substring(curpos1, toParse.Length - curpos1);
                                            if (gui)
                                                form.CSVTableData.Invoke(new setCSVResult(form.setCSVResult), new object[] { toSet });
                                        }
                                        // ctg counts results recorded without an exception; an
                                        // exception anywhere in this block is swallowed and leaves
                                        // ctg unchanged.
                                        ctg++;
                                    }
                                    catch (Exception exsd)
                                    {
                                    }
                                    // Batch progress as a percentage of the batch's starting queue
                                    // size: 3 recorded out of 12 gives 25.
                                    int per = (int)((ctg * 100.0) / startScheduleSize);
                                    if (gui)
                                        form.progressBar.Invoke(new setSesProgress(form.setProgress), new object[] { per });
                                    // Adds one for each result recorded, and the running total
                                    // is shown on the form.
                                    numPagesTotal++;
                                    if (gui)
                                        form.lblURLsProcessed.Invoke(new setURLs(form.setURLs), new object[] { numPagesTotal });
                                    if (gui)
                                        form.lblTrafficRecd.Invoke(new setTraffic(form.setTraffic), new object[] { recdKB });
                                    string qprimeUrl = tsw[i].url;
                                    string ovdomn = myHTTPWR.getAuthority(qprimeUrl);
                                    // A robots.txt result: the worker's exclusions are joined with
                                    // ':' (["/a", "/b"] gives "/a:/b") and stored once per
                                    // authority, then the start URL is queued if checkRobotOK
                                    // allows it under the exclusions now stored.
                                    if (qprimeUrl.IndexOf("robots.txt") != -1 && tsw[i].excludes != null)
                                    {
                                        string excluded = "";
                                        for (int x = 0; x < tsw[i].excludes.Count; x++)
                                        {
                                            if (x != tsw[i].excludes.Count - 1)
                                            {
                                                excluded += tsw[i].excludes[x] + ":";//colon sep
                                            }
                                            else
                                            {
                                                excluded += tsw[i].excludes[x];
                                            }
                                        }
                                        if (!excluded.Equals(""))
                                        {
                                            if (!robotExcludes.ContainsKey(ovdomn))//need to check again since we are using a different hash
                                            {
                                                robotExcludes.Add(ovdomn, excluded);
                                            }
                                        }
                                        bool ok = checkRobotOK(startUrl);
                                        if (ok)
                                        {
                                            curQ.Enqueue(startUrl);//now put in the original request and start proper crawl
                                        }
                                        robotTxtIn = true;//cancel any futher processing
                                    }
                                    else if (!robotTxtIn && tsw[i].excludes == null)
                                    {
                                        // When the first result carries no exclusions list, the
                                        // start URL is queued at once. If it was already queued at
                                        // the start, the second copy is dropped later by the
                                        // visited check at the head of curQ.
                                        curQ.Enqueue(startUrl);//if no robots txt dont wait for another request - original url request
                                        robotTxtIn = true;
                                    }
                                }
                                // While queueing is allowed, a link must pass filterNextQ, the
                                // robots check when that protocol is on, and must not lead from an
                                // offsite page to another site; nextQ.Contains keeps duplicates
                                // out.
                                if(!noNextQ)//this stops you from adding to the queue but its thread safe
                                {
                                    for (int j = 0; j < tsw[i].alinks.Count; j++)
                                    {
                                        string qts = tsw[i].alinks[j];
                                        bool sFilter = filterNextQ(projectData, qts, primeUrl, spiDepth);
                                        bool robOK = true;
                                        if (projectData.followRobotsProtocol)//more time taken by decoding
                                        {
                                            robOK = checkRobotOK(qts);
                                        }
                                        bool secOff = false;
                                        if (tsw[i].isOffsiteLink)//already pressent link is offpage 
                                        {
                                            if (isSecondOffset(qts, tsw[i].url))
                                            {
                                                secOff = true;
                                            }
                                        }
                                        if (sFilter)
                                        {
                                            if (robOK && !nextQ.Contains(qts) && !secOff)
                                            {
                                                nextQ.Enqueue(qts);
                                            }
                                        }
                                    }
                                }
                                else //this just adds the URLs to a StringList just to resume cross a Depth ALL PAGES from the Q must be finished first
                                {
                                    // After stopQueAllThreads the same tests apply, with robots
                                    // always checked, and accepted links go to the form's saved
                                    // list for a later resume instead of nextQ.
                                    for (int j = 0; j < tsw[i].alinks.Count; j++)
                                    {
                                        string qts = tsw[i].alinks[j];
                                        bool sFilter = filterNextQ(projectData, qts, primeUrl, spiDepth);
                                        bool robOK = checkRobotOK(qts);
                                        bool secOff = false;
                                        if (tsw[i].isOffsiteLink)//already pressent link is offpage 
                                        {
                                            if (isSecondOffset(qts, tsw[i].url))
                                            {
                                                secOff = true;
                                            }
                                        }
                                        if (sFilter)
                                        {
                                            if (robOK && !nextQ.Contains(qts) && !secOff)
                                            {
                                                form.AddToLinkSave(qts);
                                            }
                                        }
                                    }
                                }
                                tsw[i].alinks.Clear();//filtered once, not again on the next pass
                                // Reached only for a finished worker; an unfinished worker later
                                // in the same pass sets it back to false.
                                qDone = true;//default is true
                            }
                        }
                    } while (!qDone);
                    // After every batch the depth, visited URLs, prime authorities and robots
                    // exclusions, as "authority:paths", are handed to the form so ResumeCrawlSite
                    // can rebuild them.
                    form.storeprimeUrl_finishedDepth(primeUrl, spiDepth);//so the project gets the higest depth level and the plink that's being worked on
                    for (int i = 0; i < visitedUrls.Count; i++)
                    {
                        form.storeVisitedUrls(visitedUrls[i]);//for resuming later
                    }
                    for (int i = 0; i < primeUrls.Count; i++)
                    {
                        form.storePrimeUrls(primeUrls[i]);
                    }
                    foreach (KeyValuePair<string, string> pair in robotExcludes)
                    {
                        string inl = pair.Key + ":" + pair.Value;
                        form.storeRobotExcludes(inl);
                    }
                    fo.WriteLine(spiDepth + "--------------current Quesize==" + curQ.Count);
                    fo.WriteLine(spiDepth + "--------------next Q size==" + nextQ.Count);
                    System.Collections.IEnumerator myEnumerator1 = nextQ.GetEnumerator();
                    while (myEnumerator1.MoveNext())
                    {
                        fo.WriteLine("nextQ:" + myEnumerator1.Current);
                    }
                    
                } //loop to go thru a given depth
                // Ends all depths once the page quota is met exactly.
                if (numPagesMode && (curPages == projectData.exactNumPages))
                {
                    numPagesMode = false;
                    break;//finished a number of HTML pages asked
                }
                // Shows the number of distinct start authorities attempted so far in this run.
                int ds = primeUrlsAttempted.Count;//each found will be sequentially checked with these two vars
                if(gui)
                    form.lblSitesProcessed.Invoke(new setSitesProcessed(form.setSitesProcessed), new object[] { ds });
                // After StopQ the crawl ends with this depth: the links already in nextQ are saved
                // with the others for the next depth, which is where ResumeCrawlSite starts.
                if (noNextQ)
                {
                    foreach (string qts in nextQ)
                    {
                        form.AddToLinkSave(qts);
                    }
                    break;
                }
                spiDepth++;//only counts at a primeUrl level press c.a profile
            }// loop all depths
            fo.WriteLine("---------------Visited URLs---------------------");
            for (int i = 0; i < visitedUrls.Count; i++)
            {
                fo.WriteLine("visited " + visitedUrls[i]);
            }
            for (int i = 0; i < primeUrls.Count; i++)
            {
                fo.WriteLine("primeUrls " + primeUrls[i]);
            }
            if(gui)
                form.progressBar.Invoke(new setSesProgress(form.setProgress), new object[] { 100 });

        }
        /// <summary>
        /// Delegate types used with Control.Invoke so the crawl can call the form's update methods
        /// on the thread that owns the form.
        /// </summary>
        internal delegate void setStatus(string sd);
        internal delegate void setSession(sessionData sd);
        internal delegate void setResult(string sd);
        internal delegate void setCSVResult(string sd);
        internal delegate void setSpeed(string sd);
        internal delegate void setTraffic(float traffic);
        internal delegate void setDisplayLurl1(string sd);
        internal delegate void setDisplayLurl2(string sd);
        internal delegate void setURLs(int urlCount);
        internal delegate void setSesProgress(int sd);
        internal delegate void setSitesProcessed(int count);
        internal delegate void callFormSave();
        /// <summary>
        /// start from the urls that are in Qs read from the disk  -done
        /// recreate the depth -done
        /// filter all the unncessary hash sets -no need just need to crawl thru QCs again -done
        /// primes are enough to prevent overcrawl for offsite since each work from a different prime url -done
        /// when adding links during the resume session check if they have been visitedURL -done
        /// </summary>
        internal void ResumeCrawlSite()
        {
            // Rebuilds the crawl from the saved project lists and continues from the depth after
            // the last finished one. Unlike crawlSite it always uses native mode and applies no
            // page quota, context, text or e-mail filters; robots are always checked and the
            // worker's raw output is shown.
            contactRule.setProject(projectData);
            Busy = true;
            /////////-important
            curQ.Clear();
            // Only the saved entries go into primeUrls and robotExcludes, not those of earlier runs.
            primeUrls.Clear();
            robotExcludes.Clear();
            nextQ.Clear();
            visitedUrls.Clear();
            //initialize hash data and Q from disk            
            for (int i = 0; i < projectData.curProjLinks.Count; i++)
            {
                // Saved pending links go into nextQ, so the first pass moves them into curQ like
                // any new depth.
                nextQ.Enqueue(projectData.curProjLinks[i]);
            }
            for (int i = 0; i < projectData.ls_visitedUrls.Count; i++)
            {
                visitedUrls.Add(projectData.ls_visitedUrls[i]);
            }
            for (int i = 0; i < projectData.ls_primeUrls.Count; i++)
            {
                primeUrls.Add(projectData.ls_primeUrls[i]);
            }
            for (int i = 0; i < projectData.ls_robotExcludes.Count; i++)
            {
                // Each saved entry is "authority:paths": the authority, which ends with '/', is the
                // key and the paths after the next ':' the value; Dictionary.Add throws
                // ArgumentException if the key is already present.
                string nv = projectData.ls_robotExcludes[i];
                string key = myHTTPWR.getAuthority(nv);
                robotExcludes.Add(key, nv.Substring(key.Length + 1));
            }
            noNewThread = false;
            noNextQ = false;
            primeUrl = projectData.ls_primeUrl;//set the last prime url we were on - for offsite checking
            numOffsitePages = 0;//ok - set this to 0 this var is used to check if the next page count is up to the offsite count if selected
            //everything normal as before
            //open the log
            StreamWriter rfo = new StreamWriter("weblog.txt");//logging
            // These locals hide the fields of the same names: this run logs to weblog.txt in the
            // working directory, and the workers receive this writer.
            TextWriter fo = TextWriter.Synchronized(rfo);//test          
            fo.WriteLine("crawl Resumed");
            // Starts true, so a result without a robots list does not queue the start URL again.
            bool robotTxtIn = true;//has the robots file been put in 
            int noThread = projectData.numThreads;
            int size = 0;
            int timeout = projectData.maxCrawlTime * 1000;
            startCrawlClock();
            // Continues at the depth after the last saved one: finished depth 2 with
            // retreivalDepth 4 runs depths 3 and 4. Here a depth of 0 is not replaced by 1000.
            int spiDepth = projectData.ls_finishedDepth + 1;
            while (spiDepth <= projectData.retreivalDepth)
            {
                while (nextQ.Count != 0)
                {
                    string rcurl = (string)nextQ.Dequeue();
                    string rPrimeurl = myHTTPWR.getAuthority(rcurl);
                    if (!primeUrls.contains(rPrimeurl))
                    {
                        primeUrls.Add(rPrimeurl);//add the visited domain
                        curQ.Enqueue(rPrimeurl + "robots.txt");//but its only gets put in if the Q is empty
                    }
                    // Fragments are not cut here, unlike in crawlSite.
                    if (!visitedUrls.Contains(rcurl))
                    {
                        curQ.Enqueue(rcurl);
                    }
                }
                nextQ.Clear();
                fo.WriteLine(nextQ.Count + " --------------remove and start next depth current depth==" + spiDepth);
                fo.WriteLine(curQ.Count + "-----<--curQ size----------vistited url count==" + visitedUrls.Count);
                while (curQ.Count != 0)
                {
                    int startScheduleSize = curQ.Count;
                    int ctg = 0;
                    while (true)
                    {
                        if (curQ.Count == 0)
                        {
                            // An empty queue ends the resumed crawl with a message box and closes
                            // the log.
                            MessageBox.Show("No URLs in Q");
                            for (int i = 0; i < visitedUrls.Count; i++)
                            {
                                fo.WriteLine("visited " + visitedUrls[i]);
                            }
                            fo.Flush();
                            fo.Close();
                            return;
                        }
                        string rtcurl1 = (string)curQ.Peek();
                        if (!visitedUrls.Contains(rtcurl1))
                        {
                            break;
                        }
                        curQ.Dequeue();
                    }
                    // Batch size is the smaller of the queue length and the thread count.
                    size = (curQ.Count < noThread) ? curQ.Count : noThread;//we dont want to work with more than the size available
                    if (!noNewThread)
                    {
                        tst = new Thread[size];
                    }
                    else
                    {
                        MessageBox.Show("Abort new threwad");
                    }
                    tsw = new myHTTPWR[size];//an array of classes that handle the stuff
                    ThreadStart[] tstart = new ThreadStart[size];//an array of thread pointers
                    if (!siteTimedOut && !noNewThread)//halt
                    {
                        for (int i = 0; i < size; i++)//crawl thru more than one website/domain simultaneously
                        {
                            tsw[i] = new myHTTPWR();//just a variable keep around
                            lock (curQ)
                            {
                                tsw[i].url = (string)curQ.Dequeue();
                            }
                            lock (fo)
                            {
                                fo.WriteLine(i + " Schedule " + tsw[i].url);
                            }
                            tsw[i].urlsDone = visitedUrls;
                            tsw[i].done = false;
                            if (projectData.useBasicAuth)
                            {
                                tsw[i].useBasicAuth = true;
                            }
                            else
                            {
                                tsw[i].useBasicAuth = false;
                            }
                            tsw[i].userName = projectData.userName;
                            tsw[i].userPwd = projectData.userPwd;
                            tsw[i].userNameProxy = projectData.userNameProxy;
                            tsw[i].userPwdProxy = projectData.userPwdProxy;
                            if (!projectData.noProxy)//DI
                            {
                                tsw[i].useProxy = true;
                            }
                            else
                            {
                                tsw[i].useProxy = false;
                            }
                            tsw[i].proxyAdd = projectData.AddressProxy;
                            tsw[i].portProxy = Convert.ToInt32(projectData.PortProxy);
                            tsw[i].contactRule = contactRule;//for global address stuff
                            tsw[i].mode = myHTTPWR.opMode.native;
                            tsw[i].pageMustWords.Add("st");//placeholder only: no page-text filter
                            tsw[i].logger = fo;//test
                            tstart[i] = new ThreadStart(tsw[i].processWebPage);
                            tst[i] = new Thread(tstart[i]);
                        }
                        for (int i = 0; i < size; i++)
                        {
                            tst[i].Start();
                        }
                    }
                    else
                    {
                        // A timed-out or blocked start closes the log, clears Busy and returns.
                        string seconds = Convert.ToString(counts);
                        string time = Convert.ToString(timeout);
                        MessageBox.Show(time + "  Site timed out!!  " + counts);
                        for (int i = 0; i < visitedUrls.Count; i++)
                        {
                            fo.WriteLine("visited " + visitedUrls[i]);
                        }
                        fo.Flush();
                        fo.Close();
                        Busy = false;
                        return;
                    }
                    bool qDone = true;
                    sessionData temp = new sessionData();
                    do
                    {
                        // Same polling as in crawlSite, but without the time-limit check inside
                        // the loop.
                        for (int i = 0; i < size; i++)
                        {
                            if (tsw[i] != null)
                            {
                                if (!tsw[i].done)
                                {
                                    qDone = false;//loop stopper
                                    break;
                                }
                                if (!visitedUrls.Contains(tsw[i].url))
                                {
                                    visitedUrls.Add(tsw[i].url);
                                    temp.size = tsw[i].content_length;
                                    temp.url = tsw[i].url;
                                    if (tsw[i].doneOK)
                                    {
                                        temp.status = "OK";
                                    }
                                    else if (!tsw[i].doneOK)
                                    {
                                        temp.status = tsw[i].errorMsg;
                                    }
                                    float recdKB = recdBytes / 1000f;//just some stats
                                    float speed = recdKB / counts;//kb /sec
                                    form.sessionData.Invoke(new setSession(form.setSessionGrid), new object[] { temp });//updates the session grid
                                    // The worker's raw output goes to the extraction grid without
                                    // passing through getFilteredEmail.
                                    if (tsw[i].trans != null)
                                    {
                                        form.extractionData.Invoke(new setResult(form.setResult), new object[] { tsw[i].trans });//results go to grid
                                    }
                                    ctg++;
                                    int per = (int)((ctg * 100.0) / startScheduleSize);
                                    string qprimeUrl = tsw[i].url;
                                    string ovdomn = myHTTPWR.getAuthority(qprimeUrl);
                                    if (qprimeUrl.IndexOf("robots.txt") != -1 && tsw[i].excludes != null)
                                    {
                                        string excluded = "";
                                        for (int x = 0; x < tsw[i].excludes.Count; x++)
                                        {
                                            if (x != tsw[i].excludes.Count - 1)
                                            {
                                                excluded += tsw[i].excludes[x] + ":";//colon sep
                                            }
                                            else
                                            {
                                                excluded += tsw[i].excludes[x];
                                            }
                                        }
                                        // Stores the exclusion string even when it is empty, and
                                        // Dictionary.Add throws if the authority is already a key.
                                        robotExcludes.Add(ovdomn, excluded);
                                        // The start URL queued here is projectData.startUrl.
                                        bool ok = checkRobotOK(projectData.startUrl);
                                        if (ok)
                                        {
                                            curQ.Enqueue(projectData.startUrl);//now put in the original request and start proper crawl
                                        }
                                        robotTxtIn = true;//cancel any futher processing
                                    }
                                    else if (!robotTxtIn && tsw[i].excludes == null)
                                    {
                                        curQ.Enqueue(projectData.startUrl);//if no robots txt dont wait for another request - original url request
                                        robotTxtIn = true;
                                    }
                                }
                                //if we wanna filter by number of pages we have to stop this being queued -otherwise not very effeciewnt
                                if (!noNextQ)
                                {
                                    for (int j = 0; j < tsw[i].alinks.Count; j++)
                                    {
                                        string qts = tsw[i].alinks[j];
                                        bool sFilter = filterNextQ(projectData, qts, primeUrl, spiDepth);
                                        // Robots are checked for every link whether or not the
                                        // protocol option is on, and no second-offsite test is
                                        // applied.
                                        bool robOK = checkRobotOK(qts);
                                        if (sFilter)
                                        {
                                            if (robOK && !nextQ.Contains(qts))
                                            {
                                                nextQ.Enqueue(qts);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    for (int j = 0; j < tsw[i].alinks.Count; j++)
                                    {
                                        string qts = tsw[i].alinks[j];
                                        bool sFilter = filterNextQ(projectData, qts, primeUrl, spiDepth);
                                        bool robOK = checkRobotOK(qts);
                                        if (sFilter)
                                        {
                                            if (robOK && !nextQ.Contains(qts))
                                            {
                                                form.AddToLinkSave(qts);
                                            }
                                        }
                                    }
                                }
                                tsw[i].alinks.Clear();//filtered once, not again on the next pass
                                qDone = true;//default is true
                            }
                        }
                    } while (!qDone);//done = true when all threads done in no Q
                    form.storeprimeUrl_finishedDepth(primeUrl, spiDepth);//so the project gets the higest depth level and the plink that's being worked on
                    for (int i = 0; i < visitedUrls.Count; i++)
                    {
                        form.storeVisitedUrls(visitedUrls[i]);//for resuming later
                    }
                    for (int i = 0; i < primeUrls.Count; i++)
                    {
                        form.storePrimeUrls(primeUrls[i]);
                    }
                    foreach (KeyValuePair<string, string> pair in robotExcludes)
                    {
                        string inl = pair.Key + ":" + pair.Value;
                        form.storeRobotExcludes(inl);
                    }
                    fo.WriteLine(spiDepth + "--------------current Quesize==" + curQ.Count);
                    fo.WriteLine(spiDepth + "--------------next Q size==" + nextQ.Count);
                    System.Collections.IEnumerator myEnumerator1 = nextQ.GetEnumerator();
                    while (myEnumerator1.MoveNext())
                    {
                        fo.WriteLine("nextQ:" + myEnumerator1.Current);
                    }
                } //loop to go thru a given depth
                // After StopQ the resumed crawl ends with this depth too, saving nextQ with the
                // other pending links, so a later Resume starts at the next depth.
                if (noNextQ)
                {
                    foreach (string qts in nextQ)
                    {
                        form.AddToLinkSave(qts);
                    }
                    break;
                }
                spiDepth++;//only counts at a primeUrl level press c.a profile
            }// loop all depths
            fo.WriteLine("---------------Visited URLs---------------------");
            for (int i = 0; i < visitedUrls.Count; i++)
            {
                fo.WriteLine("visited " + visitedUrls[i]);
            }
            // The resumed run ends by closing its log and flushing contact.txt, which later crawls
            // go on writing, letting the form update the project data and clearing Busy.
            fo.Flush();
            fo.Close();
            contactRule.fo.Flush();
            form.editProjectData();
            MessageBox.Show("Done");
            Busy = false;
            return;
        }
    }
}
