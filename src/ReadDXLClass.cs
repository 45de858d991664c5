/*
 * Turns a Notes mail document into an HTML body string and a list of attachment names, and
 * separately saves the document's inline images to disk. createDXL exports the document as DXL and
 * passes it to decodeXMLContent, which base64-decodes typed item data in place.
 * readRichTextBodyContent then walks each item named Body with iterateNodeRecc, collecting ordered
 * BodyStructure entries (paragraphs, tables, inline images) that readBody joins into HTML kept in
 * m_bodyContent. Inline image entries take their names from m_arrInlineImgNames, which
 * GetInlineImages fills, so GetInlineImages must run for a document before createDXL. Attachment
 * names, the best body and the format flag live on the instance and are not reset between
 * documents by the shown code.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Runtime.InteropServices;
using System.IO;
using System.Xml;
using System.Drawing;
using Domino;


namespace PrinoVex.MailMigration
{
    class ReadDXLClass
    {

        #region global Variables
        /// <summary>
        /// Incremented once per createDXL call.
        /// </summary>
        int m_tempIndex = 0;
        /// <summary>
        /// Running number for saved image files (InlineImage1, InlineImage2, ...); GetInlineImages
        /// does not reset it, so numbering continues across documents handled by the same instance.
        /// </summary>
        int m_InlineImgCnt = 0;
        /// <summary>
        /// File names of saved inline images in the order their nodes appear in the Body;
        /// iterateNodeRecc reads it by position, so that order must match the order in which it
        /// meets image text nodes.
        /// </summary>
        private ArrayList m_arrInlineImgNames = new ArrayList();

        /// <summary>
        /// Distinct names from every file element, accumulated across all documents this instance
        /// reads; createDXL returns this same list.
        /// </summary>
        private ArrayList m_attachmentNames = new ArrayList();
        /// <summary>
        /// Holds one marker while a paragraph is open; every close step checks for Count == 1, pops
        /// it and flushes m_strParagraph as a PARAGRAPH entry.
        /// </summary>
        private Stack m_objStackTags = new Stack();
        /// <summary>
        /// HTML of the paragraph being built, or null when none is open; it survives between calls,
        /// so an unclosed paragraph would carry into the next walk.
        /// </summary>
        string m_strParagraph = null ;
        public static log4net.ILog m_objLogFile = log4net.LogManager.GetLogger("ReadDXLClass class");
        /// <summary>
        /// Either "RICHTEXT" or "PLAINTEXT"; set by iterateNodeRecc while walking and settled by
        /// readBody afterwards.
        /// </summary>
        public string m_strXMLFormat = null;

        /// <summary>
        /// Longest HTML body produced so far; readRichTextBodyContent only replaces it with a
        /// strictly longer one.
        /// </summary>
        public string m_bodyContent = "";

        #endregion

#region read DXL module

        /// <SUMMARY>
        /// Create DXL of Message
        /// </SUMMARY>
        public ArrayList createDXL(string OutputDirectory, NotesSession m_lotesNotesSession, NotesDocument CurDocInbox, out List<BodyStructure> objBodyList, string subject, string from)
        {

            // The out list stays null if the export or XML load throws before
            // readRichTextBodyContent assigns it.
            objBodyList = null;
            NotesDXLExporter pDxlExport = null;
            NotesStream pDxlSourceStream = null;
            string strDxlContent = null;

            try
            {
            m_tempIndex++;
            pDxlExport = (NotesDXLExporter)m_lotesNotesSession.CreateDXLExporter();
            // Notes bitmaps are exported as gif elements, which the image-detection code
            // recognises. No DOCTYPE is written, so the string handed to XmlDocument.LoadXml
            // carries no DTD reference.
            pDxlExport.ConvertNotesbitmapsToGIF = true;
            pDxlExport.OutputDOCTYPE = false;
            strDxlContent = pDxlExport.Export(CurDocInbox);
            
            //filtering the Illedgal characters
            Random rand = new Random();

            // Every character that is invalid in a file name is replaced with '_' after subject
            // and sender are joined. Example: subject "Re: plan" from "a/b" becomes "Re_ plan ___
            // a_b".
            char[] invalid = System.IO.Path.GetInvalidFileNameChars();
            subject = subject + " ___ " + from;

            foreach (Char c in invalid)
            {
                subject = subject.Replace(c, '_');
            }
            
            // Random.Next(20) appends a number from 0 to 19 to the built name.
            decodeXMLContent(strDxlContent, "E:\\UserFolder\\DXL\\ClientA\\" + subject + rand.Next(20).ToString() + ".xml", out objBodyList);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : createDXL() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
              
                if (pDxlExport != null)
                {
                    // Released in finally so the COM exporter is freed even when Export or parsing
                    // throws.
                    Marshal.ReleaseComObject(pDxlExport);
                    pDxlExport = null;
                }

            }

            // Returns the shared instance list, not a copy, so it also holds names from earlier
            // documents.
            return m_attachmentNames ;
        }



       // this function will finally create the XML.
        void decodeXMLContent(string XMLContent, string XMLPathToSave, out List<BodyStructure> objBodyList)
        {
            objBodyList = null;
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                // LoadXml throws on malformed DXL; the catch below logs it and objBodyList stays
                // null.
                xmlDoc.LoadXml(XMLContent);

                // Both rawitemdata and itemdata nodes are decoded in place before the body walk,
                // so later steps see decoded text rather than base64.
                XmlNodeList itemTypeNodes = xmlDoc.GetElementsByTagName("rawitemdata");
                DecodeItemType(ref itemTypeNodes);
                
                XmlNodeList nodes = xmlDoc.GetElementsByTagName("itemdata");
                DecodeItemType(ref nodes);
                
                readRichTextBodyContent(xmlDoc, XMLPathToSave, out objBodyList);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : decodeXMLContent() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }



        // this function will find the richtext body content.
        void readRichTextBodyContent(XmlDocument objXMLDoc, string XMLPathToSave, out List<BodyStructure> objBodyList)
        {
            int f_iBodySequence = 0;
            int f_iInlineImgCnt = 0;

            string strXMLBody = "";

            // Assigned before the try, so the caller gets an empty list rather than null when no
            // Body item exists or a later step throws.
            objBodyList = new List<BodyStructure>();
            try
            {

                XmlNodeList objXMLNodeList_Attachments = objXMLDoc.GetElementsByTagName("file");

                // Each file element is expected to carry a name attribute; a name already in the
                // list is not added again.
                foreach (XmlNode objXMLNode in objXMLNodeList_Attachments)
                {
                    if (!m_attachmentNames.Contains(objXMLNode.Attributes["name"].Value))
                        m_attachmentNames.Add(objXMLNode.Attributes["name"].Value);
                }

                XmlNodeList objXMLNodeList = objXMLDoc.GetElementsByTagName("item");
                BodyStructure objBodyStructure = null;


                foreach (XmlNode objXMLNode in objXMLNodeList)
                {
                    // When several Body items exist, the list and counters restart for each one,
                    // so objBodyList ends as the last Body's entries while m_bodyContent keeps the
                    // longest HTML.
                    if (objXMLNode.Attributes["name"].Value == "Body")
                    {
                        objBodyList = new List<BodyStructure>();
                        f_iBodySequence = 0;
                        f_iInlineImgCnt = 0;
                        iterateNodeRecc(objXMLNode, ref objBodyList, ref f_iBodySequence, ref f_iInlineImgCnt);


                        // Closes a paragraph still open when the walk ends; without this its text
                        // would be lost from this body and left in m_strParagraph for the next
                        // one.
                        if (m_objStackTags.Count == 1)
                        {
                            objBodyStructure = null;
                            m_strParagraph = m_strParagraph + "</p>";
                            m_objStackTags.Pop();
                            f_iBodySequence = f_iBodySequence + 1;
                            objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                            objBodyList.Add(objBodyStructure);
                            m_strParagraph = null;

                        }


                        // readBody also updates m_strXMLFormat as a side effect.
                        strXMLBody = readBody(objBodyList);

                        if (strXMLBody.Length > m_bodyContent.Length)
                            m_bodyContent = strXMLBody;

                      
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : readRichTextBodyContent() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }



        /// <summary>
        /// read body from the bodylist
        /// </summary>
        /// <param name="objBodyList"></param>
        /// <returns>body string</returns>
        string readBody(List<BodyStructure> objBodyList)
        {
            // Entries are emitted in list order, each wrapped in its own <p>. Example: PARAGRAPH
            // "<P>Hi</p>" then INLINEIMAGE "InlineImage1.gif" gives
            // <html><body><p><P>Hi</p></p><p><img src="cid:InlineImage1.gif"></p></body></html>.
            // Entries of any other type are ignored.
            string strBody = "<html><body>";
            foreach (BodyStructure objBodyStructure in objBodyList)
            {
                if (objBodyStructure.BodyType == "PARAGRAPH")
                {
                    strBody = strBody + "<p>" + objBodyStructure.BodyValue + "</p>";
                }
                if (objBodyStructure.BodyType == "INLINEIMAGE")
                {
                    strBody = strBody + "<p><img src=\"cid:" + objBodyStructure.BodyValue + "\"></p>";
                }
                if (objBodyStructure.BodyType == "TABLE")
                {
                    strBody = strBody + "<p>" + objBodyStructure.BodyValue + "</p>";
                }

            }
            strBody += "</body></html>";
            // The format is set from whether any entry was produced, unless a skipped table has
            // already flagged the mail PLAINTEXT.
            if (objBodyList.Count > 0 && m_strXMLFormat != "PLAINTEXT")
                m_strXMLFormat = "RICHTEXT";
            else
                m_strXMLFormat = "PLAINTEXT";

            return strBody;
        }



        /// <summary>
        /// decoding the base64 encoded string inside nodes with attribute type != 0
        /// </summary>
        /// <param name="nodes">node list in which base64 encoded strings to be decode</param>  
        void DecodeItemType(ref XmlNodeList nodes)
        {
            try
            {


                foreach (XmlNode node in nodes)
                {
                    // Only the first attribute is examined; a node is decoded only when that
                    // attribute is type with a value other than "0".
                    if (node.Attributes != null && node.Attributes[0].Name == "type" && node.Attributes[0].Value != "0")
                        if (node.InnerText != "" || node.InnerText != null)
                        {
                            string asciiString = node.InnerText;
                            // The first 14 bytes of the decoded data are skipped before UTF-8
                            // decoding. If decoding fails, base64Decode returns null and that
                            // value is assigned to the node.
                            string utf8String = base64Decode(asciiString, 14);
                            node.InnerText = utf8String;
                        }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : DecodeItemType() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }




        /// <summary>
        /// recursively read data from all child nodes
        /// </summary>
        /// <param name="objNode">node to start reading</param>    
        void iterateNodeRecc(XmlNode objNode, ref List<BodyStructure> objBodyList, ref int f_iBodySequence, ref int f_iInlineImgCnt)
        {
            // Cleared for table nodes so their children are not walked again after the table was
            // emitted whole.
            bool chkNextChildNode = true;
            try
            {

                foreach (XmlNode objChildNode in objNode.ChildNodes)
                {
                    // Any richtext child switches the format to RICHTEXT, though a table holding
                    // images later resets it to PLAINTEXT.
                    if (objChildNode.Name.ToLower() == "richtext")
                        m_strXMLFormat = "RICHTEXT";
                    chkNextChildNode = true;
                    if (objChildNode.Name.ToLower() == "table")
                    {
                        BodyStructure objBodyStructure = null;

                        // Closes an open paragraph before the table entry so entries keep document
                        // order.
                        if (m_objStackTags.Count == 1)
                        {
                            m_strParagraph = m_strParagraph + "</p>";
                            m_objStackTags.Pop();
                            f_iBodySequence = f_iBodySequence + 1;
                            objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                            objBodyList.Add(objBodyStructure);
                            m_strParagraph = null;

                        }

                       chkNextChildNode = false;
                       // Counts image text nodes inside the table so f_iInlineImgCnt stays in step
                       // with m_arrInlineImgNames, which iterateForInlineImg fills from every
                       // image node including those in tables. Those children are never visited
                       // here.
                       f_iInlineImgCnt += objChildNode.SelectNodes(".//*[local-name()='gif' or local-name()='jpeg' or local-name()='jpg' or local-name()='bmp']/text()").Count;
                       String p_strTableContent = objChildNode.InnerXml.ToString();
                       // Renames DXL table elements to HTML ones; Regex.Replace matches the
                       // substring anywhere, including closing tags. Example:
                       // <tablerow><tablecell> becomes <tr><td>.
                       p_strTableContent = Regex.Replace(p_strTableContent, "tablecolumn", "th", RegexOptions.IgnoreCase);
                           p_strTableContent = Regex.Replace(p_strTableContent, "tablecell", "td", RegexOptions.IgnoreCase);
                           p_strTableContent = Regex.Replace(p_strTableContent, "tablerow", "tr", RegexOptions.IgnoreCase);
                           p_strTableContent = Regex.Replace(p_strTableContent, "useApplet=\"False\"", "", RegexOptions.IgnoreCase);
                           // Every font size from 2pt to 16pt collapses to 1pt; this must run
                           // before the three replacements below, which only match a name or style
                           // attribute directly after size="1pt". Example: <font size="12pt"
                           // name="serif" becomes <font size="1pt".
                           p_strTableContent = p_strTableContent.Replace("<font size=\"2pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"3pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"4pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"5pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"6pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"7pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"8pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"9pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"10pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"11pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"12pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"13pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"14pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"15pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"16pt\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"1pt\" name=\"serif\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"1pt\" name=\"multilingual\"", "<font size=\"1pt\"");
                           p_strTableContent = p_strTableContent.Replace("<font size=\"1pt\" style=\"bold\"", "<font size=\"1pt\"");
                           // Wrapped in a full-width table with no border, padding or spacing.
                           p_strTableContent = "<table width=100% border=0 cellpadding=0 cellspacing=0 >" + p_strTableContent + "</table>";
                        // A table holding any gif, jpeg, jpg or png element, in lower or upper
                        // case, is not emitted and the mail is marked PLAINTEXT; continue skips
                        // text handling and recursion for it.
                        if (p_strTableContent.Contains("<gif") || p_strTableContent.Contains("<jpeg") || p_strTableContent.Contains("<jpg") || p_strTableContent.Contains("<png") ||
                            p_strTableContent.Contains("<GIF") || p_strTableContent.Contains("<JPEG") || p_strTableContent.Contains("<JPG") || p_strTableContent.Contains("<PNG"))
                        {
                            m_strXMLFormat = "PLAINTEXT";
                            
                            continue;
                        }
                        else
                        {

                            // Tables without images become one TABLE entry holding the converted
                            // HTML.
                            f_iBodySequence = f_iBodySequence + 1;
                            objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "TABLE", p_strTableContent);
                            objBodyList.Add(objBodyStructure);
                        }
                    }

                    if (objChildNode.Name.ToLower() == "#text")
                    {

                        string p_strParentNodeName;

                        // Text nodes are classified by the element that holds them.
                        p_strParentNodeName = objChildNode.ParentNode.Name.ToLower();


                        // All four image element names map to one case; the name is already
                        // lower-cased, so each comparison is case-insensitive.
                        if (p_strParentNodeName.ToLower() == "gif" || p_strParentNodeName == "jpeg" || p_strParentNodeName.ToLower() == "jpg" ||
                               p_strParentNodeName.ToLower() == "bmp")
                            p_strParentNodeName = "INLINEIMAGE";
                        BodyStructure objBodyStructure = null;

                        switch (p_strParentNodeName)
                        {
                            case "INLINEIMAGE":

                                // Closes an open paragraph so the image follows the text before
                                // it.
                                if (m_objStackTags.Count == 1)
                                {
                                    m_strParagraph = m_strParagraph + "</p>";
                                    m_objStackTags.Pop();
                                    f_iBodySequence = f_iBodySequence + 1;
                                    objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                                    objBodyList.Add(objBodyStructure);
                                    m_strParagraph = null;
                                }

                                // The sequence advances even when no saved name exists below, so
                                // BodySequence values can skip a number.
                                f_iBodySequence = f_iBodySequence + 1;


                                // The nth image text node in the Body takes the nth saved name.
                                // Example: the second image has f_iInlineImgCnt 1 and gets
                                // m_arrInlineImgNames[1]. No entry is added if fewer names were
                                // saved.
                                if (f_iInlineImgCnt < m_arrInlineImgNames.Count)
                                {

                                    string p_strInlineImageName = m_arrInlineImgNames[f_iInlineImgCnt].ToString();
                                    objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "INLINEIMAGE", p_strInlineImageName);
                                    objBodyList.Add(objBodyStructure);
                                }


                                // Advances whether or not an entry was added, keeping later images
                                // aligned with their saved names.
                                f_iInlineImgCnt = f_iInlineImgCnt + 1;
                                break;

                            default:

                                // Empty text and text inside formula elements are skipped.
                                if (objChildNode.Value != "" && objChildNode.Value != null)
                                {
                                    if (objChildNode.ParentNode.Name.ToLower() != "formula")
                                    {
                                        XmlNode objParentNode = objChildNode.ParentNode;
                                        // Text under par or run closes the open paragraph first,
                                        // so each such text node starts its own PARAGRAPH entry.
                                        if ((objParentNode.Name == "par" || objParentNode.Name == "run") && m_objStackTags.Count == 1)
                                        {
                                            m_strParagraph = m_strParagraph + "</p>";
                                            m_objStackTags.Pop();
                                            f_iBodySequence = f_iBodySequence + 1;
                                            objBodyStructure = AddRichTextBodyContent(f_iBodySequence, "PARAGRAPH", m_strParagraph);
                                            objBodyList.Add(objBodyStructure);
                                            m_strParagraph = null;
                                        }
                                        createHTMLParagraph(objParentNode, objChildNode.InnerText);
                                    }
                                }
                                break;
                        }
                    }

                    // Text nodes have no children; element nodes are walked depth-first except
                    // tables.
                    if (objChildNode.HasChildNodes && chkNextChildNode)
                        iterateNodeRecc(objChildNode, ref objBodyList, ref f_iBodySequence, ref f_iInlineImgCnt);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : iterateNodeRecc() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }



        /// <summary>
        /// Add RichText Content
        /// </summary>
        /// <param name="p_iBodySequence">Sequence number</param>
        /// <param name="p_strBodyType">Body Type</param>
        /// <param name="f_strParagraph">paragraph</param>
        /// <returns>BodyStructure</returns>        
        BodyStructure AddRichTextBodyContent(int p_iBodySequence, string p_strBodyType, string f_strParagraph)
        {
            // Copies the three values into a new entry; the catch only guards the assignments.
            BodyStructure objBodyStructure = null;
            try
            {
                objBodyStructure = new BodyStructure();
                objBodyStructure.BodySequence = p_iBodySequence;
                objBodyStructure.BodyType = p_strBodyType;
                objBodyStructure.BodyValue = f_strParagraph;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : AddRichTextBodyContent() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return objBodyStructure;
        }




        //create the Paragraph tags
        void createHTMLParagraph(XmlNode objParentNode, string p_strInnerText)
        {
            try
            {


                // Mail text is HTML-encoded before tags are added, so characters such as < and &
                // in it stay literal text.
                p_strInnerText = System.Net.WebUtility.HtmlEncode(p_strInnerText);
                string p_strNodeName = objParentNode.Name.ToLower();

                //read the selected node with at most care.
                switch (p_strNodeName)
                {


                    // Starts a new paragraph with the text; the caller has already flushed any
                    // open one.
                    case "par":
                        m_objStackTags.Push("<p>");
                        m_strParagraph = "<P>" + p_strInnerText;

                        break;
                    case "run":
                        // The marker is pushed even when the run has no font child; then
                        // m_strParagraph stays null until closed.
                        m_objStackTags.Push("<p>");
                        XmlNode objChildNode = objParentNode.FirstChild;
                        // Only a font element as the run's first child adds text; its attributes
                        // are copied unquoted.
                        if (objChildNode.Name.ToLower() == "font")
                        {
                            string strFontValue = "<font";
                            XmlAttributeCollection xmlAttributeCollection = objChildNode.Attributes;
                            foreach (XmlAttribute xmlAttribute in xmlAttributeCollection)
                            {

                                string p_strTempValue = xmlAttribute.Value;

                                switch (xmlAttribute.Name.ToLower())
                                {
                                    case "size":
                                        // Sizes other than 1 or 2 become 2. Example: "10pt" gives
                                        // "10", which becomes 2; "1pt" stays 1.
                                        p_strTempValue = p_strTempValue.Replace("pt", "");
                                        if (p_strTempValue != "1" && p_strTempValue != "2")
                                            p_strTempValue = "2";

                                        strFontValue = strFontValue + " size=" + p_strTempValue;
                                        break;
                                    case "name":
                                        strFontValue = strFontValue + " name=" + p_strTempValue;
                                        break;
                                    case "style":
                                        strFontValue = strFontValue + " style=" + p_strTempValue;
                                        break;
                                    case "color":
                                        strFontValue = strFontValue + " color=" + p_strTempValue;
                                        break;
                                    case "face":
                                        strFontValue = strFontValue + " face=" + p_strTempValue;
                                        break;
                                }
                            }



                            // The encoded text is appended inside the font element.
                            strFontValue = strFontValue + ">";
                            strFontValue = strFontValue + p_strInnerText + "</font>";
                            m_strParagraph = m_strParagraph + strFontValue;
                        }



                        break;
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : createHTMLParagraph() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }





        /// <summary>
        /// reading body from the XML
        /// </summary>
        /// <param name="objNode">source node of body</param>  
        string readBodyFromXml(string BodyContent, XmlNode parentNode)
        {
            int iBodySequence = 0;
            string Body = null;
            try
            {


                // Only nodes whose first attribute is type="19" are searched for a MIME header;
                // all others are returned unchanged.
                if (parentNode.Attributes != null && parentNode.Attributes[0].Name == "type" && parentNode.Attributes[0].Value == "19")
                {
                    if (BodyContent != "" || BodyContent != null)
                    {
                        // Matches a Content-Type of text/plain or text/html with
                        // charset="us-ascii", separated by whitespace or CRLF followed by a tab.
                        Regex objRegex = new Regex("Content-Type:\\s(text/plain|text/html);(\\s|\r\n\t)charset=\"us-ascii\"", RegexOptions.IgnoreCase);
                        bool p_blTextBody = objRegex.IsMatch(BodyContent);


                        if (p_blTextBody)
                        {
                            iBodySequence = iBodySequence + 1;
                            BodyStructure objBodyStructure = new BodyStructure();

                            objBodyStructure.BodySequence = iBodySequence;

                            Match objMatch = objRegex.Match(BodyContent);
                            // The body becomes everything after the matched header; without a
                            // match the whole content is returned.
                            getBodyPart(objMatch, BodyContent, out Body);
                        }
                        else
                            Body = BodyContent;

                    }
                }
                else
                    Body = BodyContent;
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : readBodyFromXml() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return Body;
        }




        /// <summary>
        /// Find body 
        /// </summary>
        /// <param name="objMatch">MatchResult</param>  
        /// <param name="strSourceBody">main body content</param>  
        void getBodyPart(Match objMatch, string strSourceBody, out string f_strPartialBody)
        {
            f_strPartialBody = null;
            try
            {
                // Cuts at the end of the match. Example: a match at index 10 of length 50 gives
                // Substring(60).
                int iStartIndex = objMatch.Index;
                iStartIndex = iStartIndex + objMatch.Length;
                f_strPartialBody = strSourceBody.Substring(iStartIndex);
                // Quoted-printable spaces "=20" become spaces, while "= " and "=09" are deleted.
                f_strPartialBody = f_strPartialBody.Replace("=20", " ");
                f_strPartialBody = f_strPartialBody.Replace("= ", "");
                f_strPartialBody = f_strPartialBody.Replace("=09", "");
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : getBodyPart() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
        }
#endregion

#region get Inline Images
        public ArrayList GetInlineImages(NotesSession p_objLotesNotesSession, NotesDocument docMailDoc, string p_AttachmentPath)
        {
            NotesDXLExporter pDxlExport = null;
            string strDxlContent = null;
            ArrayList p_lstInlineImgs = new ArrayList();

            try
            {
                // Cleared so this document's image names start at index 0, matching the counter
                // iterateNodeRecc starts at 0.
                m_arrInlineImgNames.Clear();
                pDxlExport = (NotesDXLExporter)p_objLotesNotesSession.CreateDXLExporter();
                pDxlExport.ConvertNotesbitmapsToGIF = true;
                pDxlExport.OutputDOCTYPE = false;
                strDxlContent = pDxlExport.Export(docMailDoc);

                // The image walk also fills m_arrInlineImgNames for the following createDXL call.
                p_lstInlineImgs = parseInlineImages(strDxlContent, p_AttachmentPath);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXL class -> GetInlineImages() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            finally
            {
                if (pDxlExport != null)
                {
                    // Released in finally so the exporter is freed even on failure.
                    Marshal.ReleaseComObject(pDxlExport);
                    pDxlExport = null;
                }
            }
            return p_lstInlineImgs;
        }



        ArrayList parseInlineImages(string str_dxlContent, string p_AttachmentPath)
        {
            ArrayList objListOfInlineImgs = new ArrayList();
            string strImageBase64 = null;
            try
            {

            XmlDocument objDoc = new XmlDocument();
            objDoc.LoadXml(str_dxlContent);
            XmlNodeList objBodyNodeList = objDoc.GetElementsByTagName("item");

            foreach (XmlNode objXmlNode in objBodyNodeList)
            {

                // Only items named Body are searched for images; each must carry a name attribute.
                if (objXmlNode.Attributes["name"].Value == "Body")
                {
                    iterateForInlineImg(objXmlNode, str_dxlContent, p_AttachmentPath, ref objListOfInlineImgs);
                }
            }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXL class -> parseInlineImages() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return objListOfInlineImgs;
        }



        private void iterateForInlineImg(XmlNode objNode, string str_dxlContent, string p_AttachmentPath, ref ArrayList objListOfInlineImgs)
        {
            string strImageBase64 = null;

            try
            {
                foreach (XmlNode objChildNode in objNode.ChildNodes)
                {

                    if (objChildNode.Name.ToLower() == "#text")
                    {
                        string p_strImageType = objChildNode.ParentNode.Name.ToLower();

                        // Handles the same four image element names that iterateNodeRecc counts,
                        // in the same depth-first order.
                        if (p_strImageType == "gif" || p_strImageType == "jpeg" || p_strImageType == "jpg" || p_strImageType == "bmp")
                        {

                            {


                                if (objChildNode.Value != null || objChildNode.Value != "")
                                {
                                    m_InlineImgCnt++;
                                    // Name from the running counter and element name. Example: the
                                    // third image overall, held in a gif element, is
                                    // InlineImage3.gif.
                                    string p_strInlineImgName = "InlineImage" + m_InlineImgCnt + "." + p_strImageType;
                                    strImageBase64 = objChildNode.Value;
                                    // Base64ToImage returns null on bad data; Save then throws
                                    // into the inner catch, and no name is added.
                                    Image objImage = Base64ToImage(strImageBase64);

                                    try
                                    {

                                        objImage.Save(Path.Combine(p_AttachmentPath, p_strInlineImgName));
                                        objListOfInlineImgs.Add(Path.Combine(p_AttachmentPath, p_strInlineImgName));
                                        // Names are recorded only after Save succeeds; the
                                        // returned list holds full paths.
                                        m_arrInlineImgNames.Add(p_strInlineImgName);
                                    }
                                    catch (Exception ex)
                                    {
                                        m_objLogFile.Error("ReadDXL class -> iterateForInlineImg()[SaveImgToAppPath] : " + ex.Message);
                                        m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                                    }
                                    finally
                                    {
                                        // Disposes the image whether or not the save worked.
                                        if (objImage != null)
                                            objImage.Dispose();
                                    }

                                }
                            }
                        }
                    }

                    // Recurses into all children, tables included.
                    if (objChildNode.HasChildNodes)
                        iterateForInlineImg(objChildNode, str_dxlContent, p_AttachmentPath, ref objListOfInlineImgs);
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXL class -> iterateForInlineImg() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }

        }



        ArrayList parseXMLDoc(string str_dxlContent, string p_AttachmentPath)
        {
            ArrayList objListOfInlineImgs = new ArrayList();
            string strBase64 = null;
            try
            {
                XmlDocument objDoc = new XmlDocument();
                objDoc.LoadXml(str_dxlContent);
                XmlNodeList objImageNodeList_gif = objDoc.GetElementsByTagName("gif");
                XmlNodeList objImageNodeList_jpeg = objDoc.GetElementsByTagName("jpeg");

                foreach (XmlNode objXmlNode in objImageNodeList_gif)
                {
                    // Only gif elements converted from Notes bitmaps are saved; every jpeg element
                    // is saved.
                    if (objXmlNode.Attributes["originalformat"].Value == "notesbitmap")
                    {
                        m_InlineImgCnt++;
                        // Shares the running counter with iterateForInlineImg, so both keep
                        // numbering from the same sequence.
                        string p_strImageName = "InlineImage" + m_InlineImgCnt.ToString() + ".gif";

                        strBase64 = objXmlNode.InnerText;
                        Image objImage = Base64ToImage(strBase64);

                        try
                        {
                            objImage.Save(Path.Combine(p_AttachmentPath, p_strImageName));
                            objListOfInlineImgs.Add(Path.Combine(p_AttachmentPath, p_strImageName));
                            m_arrInlineImgNames.Add(p_strImageName);
                        }
                        catch (Exception ex)
                        { }
                    }
                }

                foreach (XmlNode objXmlNode in objImageNodeList_jpeg)
                {
                    m_InlineImgCnt++;
                    string p_strImageName = "InlineImage" + m_InlineImgCnt.ToString() + ".jpeg";
                    strBase64 = objXmlNode.InnerText;
                    Image objImage = Base64ToImage(strBase64);

                    try
                    {
                        objImage.Save(Path.Combine(p_AttachmentPath, p_strImageName));
                        objListOfInlineImgs.Add(Path.Combine(p_AttachmentPath, p_strImageName));
                        m_arrInlineImgNames.Add(p_strImageName);
                    }
                    catch (Exception ex)
                    {

                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXL class -> parseXMLDoc() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return objListOfInlineImgs;
        }
#endregion

#region utilitys
        // decode base64 string.
        public String base64Decode(String data, int index)
        {
            String Result = null;
            try
            {
                System.Text.UTF8Encoding encoder = new System.Text.UTF8Encoding();
                System.Text.Decoder utf8Decode = encoder.GetDecoder();

                // Decodes the base64 text, then reads UTF-8 from byte index to the end. Example:
                // 20 decoded bytes with index 14 yield text from the last 6 bytes.
                byte[] todecode_byte = Convert.FromBase64String(data);
                int charCount = utf8Decode.GetCharCount(todecode_byte, index, todecode_byte.Length - index);
                char[] decoded_char = new char[charCount];
                utf8Decode.GetChars(todecode_byte, index, todecode_byte.Length - index, decoded_char, 0);

                Result = new String(decoded_char);

            }
            catch (Exception)
            {
                try
                {

                }
                catch (Exception ex)
                {
                    m_objLogFile.Error("ReadDXLclass : base64Decode() : " + ex.Message);
                    m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
                }
            }
            // Null when the input is not valid base64 or index exceeds the decoded length.
            return Result;
        }



        /// <summary>
        /// trim the string
        /// </summary>
        /// <param name="p_strToTrim">string to trim</param>       
        string TrimString(string p_strToTrim)
        {
            int p_iCount = 0;
            char[] p_chrArr = null;
            string p_strTemp = "";
            try
            {
                // Null input returns an empty string.
                if (p_strToTrim != null)
                {
                    p_chrArr = p_strToTrim.ToCharArray();
                    while (p_iCount < p_chrArr.Length)
                    {
                        // Removes control characters anywhere, not only at the ends. Example:
                        // "a\r\nb\t" becomes "ab".
                        if (!Char.IsControl(p_chrArr[p_iCount]))
                        {
                            p_strTemp = p_strTemp + p_chrArr[p_iCount];
                        }
                        p_iCount = p_iCount + 1;
                    }
                }
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : TrimString() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            return p_strTemp;
        }




        /// <summary>
        /// base64 to Image
        /// </summary>        
        public Image Base64ToImage(string base64String)
        {
            Image image = null;
            try
            {

                byte[] imageBytes = Convert.FromBase64String(base64String);
                // The stream is not disposed; Image.FromStream needs it open for the image's
                // lifetime.
                MemoryStream memoryStream = new MemoryStream(imageBytes, 0, imageBytes.Length);

                memoryStream.Write(imageBytes, 0, imageBytes.Length);

                // Convert byte[] to Image
                image = Image.FromStream(memoryStream, true);
            }
            catch (Exception ex)
            {
                m_objLogFile.Error("ReadDXLclass : Base64ToImage() : " + ex.Message);
                m_objLogFile.Error("Stack Strace :: " + ex.StackTrace);
            }
            // Null if the text is not valid base64 or the bytes are not an image format GDI+
            // reads.
            return image;
        }
#endregion


    }


#region ThreadData Class
/// <summary>
/// Plain data holder with a store path, password, thread index, destination file type and mailbox
/// name; it has no logic of its own.
/// </summary>
class ThreadData
    {
        public string NSFPath;
        public string NSFPassword;
        public int ThreadIndex;
        public string DestFileType;
        public string MailboxName;
    }

#endregion


//bodyStructure class

    public class BodyStructure
    {
        /// <summary>
        /// Position of the entry within one Body, counted from 1 by iterateNodeRecc.
        /// </summary>
        public int BodySequence;
        /// <summary>
        /// Set here to PARAGRAPH, TABLE or INLINEIMAGE; readBody ignores any other value.
        /// </summary>
        public string BodyType;
        /// <summary>
        /// HTML fragment for paragraphs and tables, saved image file name for inline images.
        /// </summary>
        public string BodyValue;

        public BodyStructure()
        {

            // The string fields are left null until set.
            BodySequence = 0;
        }
    }


}
