/*
 * Screens each ASP.NET request for markup or script patterns and stops any request that matches
 * with a 403. On BeginRequest it flags REST-style paths and rejects cross-host POSTs whose
 * referrer host fails the pattern built by CrossDomainConfig. It then scans the raw URL, the
 * URL-decoded URL and finally the body, using a strict "hard" pattern for most content and a
 * narrower "soft" pattern for multipart bodies and rich-text fields. On PostMapRequestHandler it
 * injects client script into GET page requests that repeats similar checks before a postback. The
 * two instance fields carry state between methods: ReadRequestBody must run before a body hard
 * scan so the undecoded text is current, and the REST flag set at the start decides the response
 * format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Text.RegularExpressions;
using System.Net;
using System.IO;
using System.IO.Compression;

using System.Web.UI.WebControls;
using System.Web.UI;

namespace BRALAVEL.Solutions.Pages
{
    /// <summary>
    /// ASP.NET creates module instances per HttpApplication instance, which serves one request at a
    /// time. Each request resets b_IsRestfullRequest at BeginRequest, and str_RequestBodyEncoded is
    /// overwritten whenever the body is read.
    /// </summary>
    class XSSHandling : IHttpModule
    {
        /// <summary>
        /// Set at the start of each BeginRequest from the decoded URL. WriteForbiddenResponse reads
        /// it to choose a JSON error body over plain text.
        /// </summary>
        private bool b_IsRestfullRequest = false;
        /// <summary>
        /// Holds the body text decoded by code page but not URL-decoded, and is written by
        /// ReadRequestBody. HardScanForMaliciousCharacters falls back to it for body scans, so a
        /// read in the same request must come before such a scan.
        /// </summary>
        private string str_RequestBodyEncoded = "";

        public void Dispose() { }

        /// <summary>
        /// Hooks two pipeline events: BeginRequest screens the request before any handler runs, and
        /// PostMapRequestHandler, the first point where the page handler is known, injects the
        /// script.
        /// </summary>
        public void Init(HttpApplication context)
        {
            context.BeginRequest += new EventHandler(context_BeginRequest);
            context.PostMapRequestHandler += new EventHandler(OnPostMapRequestHandler);
        }

        private void context_BeginRequest(object sender, EventArgs e)
        {
            HttpApplication _CurrentApplication = sender as HttpApplication;
            HttpRequest _Request                = ((HttpApplication)sender).Request;
            String actualRequestBody            = "";
            // Decoded once, so encoded sequences such as %3C become visible to the path check
            // below and to the second URL scan.
            String actualRequestPath = HttpUtility.UrlDecode(_Request.RawUrl);
            // Lowered so the switch below compares without regard to case. A value carrying
            // parameters, such as a charset, equals neither case and falls to the default branch.
            string s_ContentType = _Request.ContentType.ToLower();

            // Any decoded URL containing this text, in any case, marks the request as REST-style,
            // which switches error responses to JSON.
            if (!string.IsNullOrEmpty(actualRequestPath) && actualRequestPath.ToUpper().Contains("MARKETINGOPERATIONS"))
            {
                b_IsRestfullRequest = true;
            }
            else
            {
                b_IsRestfullRequest = false;
            }

            
            // Only POSTs whose referrer names a different, non-empty host are checked against the
            // allowed-domain pattern. Same-host posts and requests without a referrer skip this
            // step.
            if (_Request.HttpMethod.ToUpper() == "POST" && _Request.UrlReferrer != null && _Request.UrlReferrer.Host!="" &&
                _Request.Url.Host != _Request.UrlReferrer.Host)
            {
     
                // The pattern has the form "(^|\.)(a|b)$" built from the escaped configured
                // domains. An entry "example.org" lets "x.example.org" pass but not
                // "badexample.org". A "*" entry gives an empty pattern, which matches every host.
                if (!(Regex.Matches(_Request.UrlReferrer.Host.Trim(), CrossDomainConfig.GetAllowDomainRegulareExpression(), RegexOptions.IgnoreCase).Count > 0))
                {
                    actualRequestBody = ReadRequestBody(_Request);
                    // Rejects with an empty message: REST requests still get the JSON body, others
                    // get only the status. The AJAX flag is true when the body contains
                    // "__AJAX_TARGETCONTROL" anywhere.
                    WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0), "");
                } 
            }

            // The raw, still percent-encoded URL is scanned first, so a "%00" in it matches
            // directly. As a URL scan, it uses no body fallback.
            MatchCollection MC_HardScan = HardScanForMaliciousCharacters(_Request.RawUrl, true);
            if (MC_HardScan.Count > 0)
            {
                actualRequestBody = ReadRequestBody(_Request);
                WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0));
                return;
            }
            else
            {
                // The decoded URL catches tags hidden behind percent-encoding. For example,
                // "?q=%3Ciframe%3E" decodes to "?q=<iframe>", which the raw scan missed.
                MC_HardScan = HardScanForMaliciousCharacters(actualRequestPath, true);
                if (MC_HardScan.Count > 0)
                {
                    actualRequestBody = ReadRequestBody(_Request);
                    WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0));
                    return;
                }
                else
                {
                    // Requests to Upload.axd pass once their URL is clean; their bodies are never
                    // read or scanned.
                    if (_Request.Path.EndsWith("Upload.axd", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return;
                    }

                    // Reading also refreshes str_RequestBodyEncoded, which the hard body scan
                    // below relies on. An empty decoded body ends the checks.
                    actualRequestBody = ReadRequestBody(_Request);
                    if (string.IsNullOrEmpty(actualRequestBody))
                        return;

                    // Multipart content types carry a boundary parameter, so they are reduced to
                    // the bare type to reach the matching case below.
                    if (_Request.ContentType.ToLower().IndexOf("multipart/form-data") >= 0)
                    {
                        s_ContentType = "multipart/form-data";
                    }

                
                    switch (s_ContentType)
                    {
                        case "multipart/form-data":
                            // Multipart bodies are checked only with the narrower soft pattern:
                            // script or applet tags, and javascript:.
                            MatchCollection MC_SoftScanForForMPF = SoftScanForMaliciousCharacters(actualRequestBody);
                            if (MC_SoftScanForForMPF.Count > 0)
                            {
                                WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0));
                                return;
                            }
                            break;
                        default:
                            // Every other content type gets the hard pattern over the URL-decoded
                            // body, then over the undecoded body, then over its HTML-decoded form.
                            MatchCollection MC_HardScanResult = HardScanForMaliciousCharacters(actualRequestBody, false);
                            int eventRequestCount = 0;
                            if (MC_HardScanResult.Count > 0)
                            {
                                // Hits are tolerated when they come from rich-text fields,
                                // recognised by a form key ending in RTEDITOR or CK_EDITOR in any
                                // case.
                                IEnumerable<String> elements = _Request.Form.AllKeys.Where(key => key.EndsWith("RTEDITOR", StringComparison.OrdinalIgnoreCase) ||
                                        key.EndsWith("CK_EDITOR", StringComparison.OrdinalIgnoreCase));
                                foreach (String element in elements)
                                {
                                    if (!String.IsNullOrEmpty(_Request.Form[element])) {
                                        // An editor field may hold markup, but a script or applet
                                        // tag or javascript: in it still rejects the request.
                                        MatchCollection MC_SoftScan = SoftScanForMaliciousCharacters(_Request.Form[element]);
                                        if (MC_SoftScan.Count > 0)
                                        {
                                            WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0));
                                            return;
                                        }
                                        // Scanned as a URL is, so that only the field's own hits count, not the raw body's.
                                        MatchCollection MC_HardScanResult2 = HardScanForMaliciousCharacters(_Request.Form[element], true);
                                        // eventRequestCount sums the hard-pattern hits found
                                        // inside all editor fields.
                                        eventRequestCount = eventRequestCount + MC_HardScanResult2.Count;
                                    }
                                    
                                }
                                // If the whole body has more hits than the editor fields account
                                // for, some hit lies outside them. For example, two hits in the
                                // body with one "<iframe " inside an editor field gives 2 > 1 and
                                // a 403. If both hits sit in editor fields, 2 > 2 is false and the
                                // request proceeds.
                                if (MC_HardScanResult.Count > eventRequestCount)
                                {
                                    WriteForbiddenResponse(_CurrentApplication, (Regex.Matches(actualRequestBody, "__AJAX_TARGETCONTROL").Count > 0));
                                }
                                else
                                {
                                    //
                                    // All detected input is from known events like GridView event, Save method
                                    // overriden by custom Save method implementation. So, do nothing here.
                                    //
                                }
                            }
                            break;
                    }
                }
            }
        }

        private void OnPostMapRequestHandler(object sender, EventArgs e)
        {
            HttpRequest _Request = ((HttpApplication)sender).Request;
            HttpContext _HttpContext = ((HttpApplication)sender).Context;
            // Only GET requests for paths ending in ASPX, in any case, get the script, so it is
            // registered when a page is loaded rather than on a POST back.
            if ((_Request.HttpMethod.ToUpper() == "GET") && (_Request.Path.ToUpper().EndsWith("ASPX")))
            {
                // Checks the grandparent type of the handler. A compiled .aspx class derives from
                // its code-behind class, so the grandparent is Page when the code-behind derives
                // from Page directly. Pages built on another base class return here without the
                // script.
                if (HttpContext.Current.CurrentHandler.GetType() != null)
                {
                    if (HttpContext.Current.CurrentHandler.GetType().BaseType != null)
                    {
                        if (HttpContext.Current.CurrentHandler.GetType().BaseType.BaseType != null)
                        {
                            if (HttpContext.Current.CurrentHandler.GetType().BaseType.BaseType.ToString().ToUpper() != "SYSTEM.WEB.UI.PAGE")
                                return;
                        }
                    }
                }

                // Handlers that are not Page instances give null and get no script.
                Page _Page = HttpContext.Current.CurrentHandler as Page;

                if (_Page != null)
                {
					
					StringBuilder sb = new StringBuilder(1024);
					
					sb.Append("<script type='text/javascript'>");
					
					// Replaces __doPostBack with a version that walks every element of the first
					// form and cancels the postback, after calling ShowAlert with a message key,
					// when a field fails a check. Text and textarea fields use the full tag list
					// plus "%00" and "%0"/"%1". Password fields reject "%" followed by any digit.
					// Fields whose name contains RTEDITOR are read from their CKEDITOR instance
					// and checked only for script, applet and javascript:. Only when all fields
					// pass does it set __EVENTTARGET and __EVENTARGUMENT and submit.
					sb.Append(@" function __doPostBack(eventTarget, eventArgument) 
                                {
                                    var InputElements = document.forms[0].elements; //document.getElementsByTagName('INPUT');
                                    for(var i= 0; i < InputElements.length; i++)
                                    {
                                            switch (InputElements[i].type)
	                                        {
                                                case 'text':
	                                            case 'textarea':
                                                    if (InputElements[i].name.toUpperCase().indexOf('RTEDITOR') <= -1) {
                                                        if (IsXSSPresent(InputElements[i].value) == false){
                                                            if (IsPercentDigitPresent(InputElements[i].value)) {
		                                                       InputElements[i].focus();
		                                                       return;
		                                                   }
                                                        }
                                                        else
                                                        {
                                                            InputElements[i].focus();
	                                                        return;
                                                        }
                                                    }
                                                    else if (InputElements[i].name.toUpperCase().indexOf('RTEDITOR') > -1) 
                                                    {
                                                        var cntrlName   = InputElements[i].id;
                                                        var oEditor     = CKEDITOR.instances[cntrlName];
                                                        if (oEditor != null) 
                                                        {
                                                            ItemValue = oEditor.getData();
                                                            if (IsXSSPresentInRichTextEditor(ItemValue)) 
                                                            {
                                                                return;
                                                            }
                                                            else 
                                                            {
                                                                if (IsPercentDigitPresentInRichTextEditor(ItemValue)) {
                                                                    return;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;

                                                case 'password':
                                                    if (InputElements[i].name.toUpperCase().indexOf('RTEDITOR') <= -1) {
                                                        if (IsXSSPresent(InputElements[i].value) == false){
                                                            if (IsPercentDigitPresentForPassword(InputElements[i].value)) {
		                                                       InputElements[i].focus();
		                                                       return;
		                                                   }
                                                        }
                                                        else
                                                        {
                                                            InputElements[i].focus();
	                                                        return;
                                                        }
                                                    }
                                                    else if (InputElements[i].name.toUpperCase().indexOf('RTEDITOR') > -1) 
                                                    {
                                                        var cntrlName   = InputElements[i].id;
                                                        var oEditor     = CKEDITOR.instances[cntrlName];
                                                        if (oEditor != null) 
                                                        {
                                                            ItemValue = oEditor.getData();
                                                            if (IsXSSPresentInRichTextEditor(ItemValue)) 
                                                            {
                                                                return;
                                                            }
                                                            else 
                                                            {
                                                                if (IsPercentDigitPresentInRichTextEditor(ItemValue)) {
                                                                    return;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;

                                                default:
                                                    if (InputElements[i].name.toUpperCase().indexOf('RTEDITOR') > -1) 
                                                    {
                                                        var cntrlName   = InputElements[i].id;
                                                        var oEditor     = CKEDITOR.instances[cntrlName];
                                                        if (oEditor != null)
                                                        {
                                                            ItemValue = oEditor.getData();
                                                            if (IsXSSPresentInRichTextEditor(ItemValue)) 
                                                            {
                                                                return;
                                                            }
                                                            else
                                                            {
                                                                if (IsPercentDigitPresentInRichTextEditor(ItemValue)) {
                                                                    return;
                                                                }
                                                            }
                                                        }
                                                    }
                                                    break;
                                            }
                                    }
                                    document.forms[0].__EVENTTARGET.value = eventTarget;
                                    document.forms[0].__EVENTARGUMENT.value = eventArgument;
                                    document.forms[0].submit();
                                }

                                function IsXSSPresent(InputString)
                                {
                                    var Reg_Exp = new RegExp('(<\s*(script|object|applet|embed|form|body|frame|frameset|html|iframe|img|style|layer|link|ilayer|meta)\s*.*>)|javascript\s*:', 'i');
                                    var flag;
                                    flag = Reg_Exp.exec(InputString);
                                    if (flag != null)
                                    {
                                        ShowAlert('Alert_Common_MaliciousInput');
                                        return true;
                                    }
                                    else
                                    {
                                        return false;
                                    }
                                }

                                function IsPercentDigitPresent(InputString)
                                {
                                    var Reg_Exp = new RegExp('(<\s*(script|object|applet|embed|form|body|frame|frameset|html|iframe|img|style|layer|link|ilayer|meta)\s*.*>)|javascript\s*:|%00|%[0-1]', 'i');
                                    var flag;
                                    flag = Reg_Exp.exec(InputString);
                                    if (flag != null) {
                                        ShowAlert('Alert_Common_IncorrectInput');
                                        return true;
                                    }
                                    else {
                                        return false;
                                    }
                                }

                                function IsPercentDigitPresentForPassword(InputString)
                                {
                                    var Reg_Exp = new RegExp('(<\s*(script|object|applet|embed|form|body|frame|frameset|html|iframe|img|style|layer|link|ilayer|meta)\s*.*>)|javascript\s*:|%00|%[0-9]', 'i');
                                    var flag;
                                    flag = Reg_Exp.exec(InputString);
                                    if (flag != null) {
                                        ShowAlert('Alert_Common_IncorrectInputForPassword');
                                        return true;
                                    }
                                    else {
                                        return false;
                                    }
                                }

                                function IsXSSPresentInRichTextEditor(InputString) 
                                {
                                    var Reg_Exp = new RegExp('(<\s*(script|applet)\s*.*>)|javascript\s*:', 'i');
                                    var flag;
                                    flag = Reg_Exp.exec(InputString);
                                    if (flag != null) 
                                    {                                            
                                        ShowAlert('Alert_Common_MaliciousInput');
                                        return true;
                                    }
                                    else 
                                    {
                                        return false;
                                    }
                                }

                                function IsPercentDigitPresentInRichTextEditor(InputString) 
                                {
                                    var Reg_Exp = new RegExp('(<\s*(script|applet)\s*.*>)|javascript\s*:|%00|%[0-1]', 'i');
                                    var flag;
                                    flag = Reg_Exp.exec(InputString);
                                    if (flag != null) {
                                        AjaxInvalidInputDataFlag = true;
                                        ShowAlert('Alert_Common_IncorrectInput');
                                        return true;
                                    }
                                    else {
                                        return false;
                                    }
                                }
                                ");
					
					sb.Append("</script>");
					
					// A second registration with the same type and key is ignored, so the block
					// appears at most once per page.
					_Page.ClientScript.RegisterClientScriptBlock(typeof(string),"InjectJavaScript", sb.ToString());
                }
			}
		}

        // It looks for the following patterns in input
        // <script
        // <object
        // <applet
        // <embed
        // <form
        // <body
        // <frame
        // <frameset
        // <html
        // <iframe
        // <style
        // <layer
        // <link
        // <ilayer
        // javascript:
        // %00
        private MatchCollection HardScanForMaliciousCharacters(String Content, bool IsScanForUrl)
        {
            MatchCollection MC_FinalResult;
            String str_RegularExpresion     = null;
            // Needs a listed tag name followed by whitespace, ">" or "/>", so "<iframe src" and
            // "<style>" match but "<scripts" and "<img" do not. "javascript:" allows spaces before
            // the colon, and "%00" matches literally.
            str_RegularExpresion            = @"(<\s*(script|object|applet|embed|form|body|frame|frameset|html|iframe|style|layer|link|ilayer)(\s|>|\s*/>))|javascript\s*:|%00";
            MC_FinalResult                  = Regex.Matches(Content, str_RegularExpresion, RegexOptions.IgnoreCase);

            // A body scan (IsScanForUrl false) with no hit is retried on str_RequestBodyEncoded,
            // the text before URL decoding, so that field must hold the current request's body.
            if (!IsScanForUrl && MC_FinalResult.Count == 0)
            {
                MC_FinalResult = Regex.Matches(str_RequestBodyEncoded, str_RegularExpresion, RegexOptions.IgnoreCase);
            }
            // Last, the content is HTML-decoded, so "&lt;iframe&gt;" becomes "<iframe>" and
            // matches. This stage scans Content, not the encoded body. The first stage with any
            // hit supplies the result.
            if (MC_FinalResult.Count == 0)
            MC_FinalResult              = Regex.Matches(HttpUtility.HtmlDecode(Content), str_RegularExpresion, RegexOptions.IgnoreCase);
            return MC_FinalResult;
        }

        // It looks for the following patterns in input
        // <script
        // <applet
        // javascript:
        private MatchCollection SoftScanForMaliciousCharacters(String Content)
        {
            MatchCollection MC_FinalResult;
            // Matches "<" then script or applet, then any characters up to a later ">" on the same
            // line, since "." does not cross newlines. So "<script src=x>" matches, but a
            // "<script" with no ">" after it on that line does not. It also matches "javascript:".
            MC_FinalResult = Regex.Matches(Content, @"(<\s*(script|applet)\s*.*>)|javascript\s*:", RegexOptions.IgnoreCase);
            // Retried on the HTML-decoded text when the raw text has no hit, as in the hard scan.
            if (MC_FinalResult.Count == 0)
            MC_FinalResult = Regex.Matches(HttpUtility.HtmlDecode(Content), @"(<\s*(script|applet)\s*.*>)|javascript\s*:", RegexOptions.IgnoreCase);
            return MC_FinalResult;
        }

        // Interrupt request and return status code 403
        private void WriteForbiddenResponse(HttpApplication CurrentApplication, bool IsAJaxPage)
        {
            // This default message is used by every content-scan rejection; the cross-domain check
            // passes an empty one instead.
            WriteForbiddenResponse(CurrentApplication, IsAJaxPage, "Malicious characters found in request");
        }

        // Interrupt request and return status code 403 and desired message
        private void WriteForbiddenResponse(HttpApplication CurrentApplication, bool IsAJaxPage, String Message)
        {
            // Clears any buffered output so the 403 body is the only content.
            CurrentApplication.Response.Clear();
            CurrentApplication.Response.StatusCode = (int)HttpStatusCode.Forbidden;//403

            StringBuilder sbRestResponse = null;
            // REST-style requests get a fixed JSON error body that overrides Message, so even the
            // cross-domain path's empty message yields a body here.
            if (b_IsRestfullRequest)
            {
                sbRestResponse = new StringBuilder();
                sbRestResponse.Append("{\n\"httpStatusCode\":\"" + CurrentApplication.Response.StatusCode + "\",\n");
                sbRestResponse.Append("\"details\":[],\n");
                sbRestResponse.Append("\"links\":[],\n");
                sbRestResponse.Append("\"message\":\"Malicious characters found in request\",\n");
                sbRestResponse.Append("\"remediation\":null,\n");
                sbRestResponse.Append("\"version\":" + 1 + "\n}");
                Message = sbRestResponse.ToString();
                CurrentApplication.Response.ContentType = "application/vnd.garretra.error+json";
            }

            // With an empty message, as for a cross-domain rejection of a non-REST request, only
            // the status code is sent.
            if (!String.IsNullOrEmpty(Message))
            {
                CurrentApplication.Response.Status = "403 Forbidden";
                // For AJAX POSTs the message is placed in single quotes inside a document.write
                // call, within an AL_EXE_JAVAS element wrapped in a form. Other requests get the
                // message as plain text.
                if (IsAJaxPage && CurrentApplication.Request.RequestType.ToUpper() == "POST")
                {
                    CurrentApplication.Response.Write("<form><AL_EXE_JAVAS>document.clear(); document.write(\'" + Message + "\');</" + "AL_EXE_JAVAS></form>");
                }
                else
                {
                    CurrentApplication.Response.Write(Message);
                }
            }
            // Response.End stops processing of the request here, so the page handler does not run.
            CurrentApplication.Response.End();
        }


        /// <summary>
        /// Reads the whole body, sized by InputStream.Length, then rewinds to position 0 so later
        /// readers of the stream start from the beginning.
        /// </summary>
        private string ReadRequestBody(HttpRequest RequestObj) 
        {
            string requestBody = "";

            byte[] byteArray = new byte[RequestObj.InputStream.Length];
            RequestObj.InputStream.Read(byteArray, 0, byteArray.Length);
            RequestObj.InputStream.Position = 0;

            // Bytes are decoded with the request's content encoding and kept un-URL-decoded in
            // str_RequestBodyEncoded. The return value is URL-decoded: "a=%3Cscript%3E+x" is
            // stored as is and returned as "a=<script> x".
            str_RequestBodyEncoded = Encoding.GetEncoding(RequestObj.ContentEncoding.CodePage).GetString(byteArray);
            requestBody = HttpUtility.UrlDecode(str_RequestBodyEncoded);
            return requestBody;
        }


    }
}
