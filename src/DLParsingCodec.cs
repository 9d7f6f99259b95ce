/*
 * Translates between device buffers written as space-separated hex bytes ("0x.. 0x..") and a
 * DLParsingParaCat's settings and output fields, using per-version code dictionaries read from an
 * XML codec file. Init fills the shared static version map once, and GetDLParsingGlobalData hands
 * out one version's dictionaries; the parse and build methods read them from paraCat.GlobalData.
 * DLPBufferToDLPDom decodes a buffer into date, separator and gender settings plus Rules[0]'s
 * output fields, and DLPDomToDLPBuffer encodes them back, padded to paraCat.Memory bytes.
 * SetDefault records and parses a default buffer and SetToDefault re-parses it, so SetDefault must
 * run first. Byte-level coding is done only for versions "1.9", "1.8" and "1.3".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;


namespace NGDLParsingCodec
{
    /// <summary>
    /// All state is static, so every caller shares one set of loaded versions.
    /// </summary>
    public static class DLParsingCodec
    {

        /// <summary>
        /// Set only after a whole codec file parses without error; while it is false, Init retries
        /// and GetDLParsingGlobalData returns null for every request.
        /// </summary>
        private static bool init = false;
        /// <summary>
        /// Keyed by each DLPVersion's version attribute text. GetDLParsingGlobalData treats the
        /// final entry in enumeration as the newest version.
        /// </summary>
        private static Dictionary<string, NGSolutionGlobals.DLParsingGlobalData> DLParsingGlobalDataVersions = new Dictionary<string, NGSolutionGlobals.DLParsingGlobalData>();


        /// <summary>
        /// Loads every version dictionary from the XML codec file. It does nothing once loading has
        /// succeeded or when the file is missing. Any parse error is swallowed and the versions
        /// loaded so far are dropped, so a later call can load the file again.
        /// </summary>
        public static void Init(string codecFile)
        {
            if (!init && File.Exists(codecFile))
            {
                try
                {
                    XmlDocument codecDoc = new XmlDocument();
                    string codecString = File.ReadAllText(codecFile);
                    codecDoc.LoadXml(codecString);

                    NGSolutionGlobals.DLParsingGlobalData versionInfo = null;
                    NGSolutionGlobals.DLParsingField tempField = null;

                    // Each DLPVersion becomes one DLParsingGlobalData. A missing attribute or node
                    // throws inside the try and so abandons the whole file, not just that version.
                    foreach (XmlNode version in codecDoc.SelectNodes("DLPData/DLPVersion"))
                    {
                        versionInfo = new NGSolutionGlobals.DLParsingGlobalData();
                        versionInfo.Version = version.Attributes["version"].InnerText;
                        // Added before its dictionaries are filled, so a repeated version
                        // attribute makes Add throw and the catch drops every version already
                        // loaded.
                        DLParsingGlobalDataVersions.Add(versionInfo.Version, versionInfo);


                        // The demo buffer stands in for device buffers whose first two bytes are
                        // zero, both when parsing and when writing.
                        versionInfo.DefaultDemoBuffer = version.SelectSingleNode("Settings/DefaultBuffer").InnerText;

                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/DataFields/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {
                                // A field gets a description only when its node has more than two
                                // attributes, i.e. more than name and value.
                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null);
                                versionInfo.DataFields.Add(tempField);
                                // Data fields go into DataMap, which the parser matches as output
                                // fields; setting codes go into SettingMap, which the parser
                                // checks first.
                                versionInfo.AddToDataMap(tempField);
                                tempField = null;
                            }
                        }

                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/SeperatorFields/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {
                                // Separator fields land in DataMap like data fields, so in a
                                // buffer they decode as output fields in sequence with the data.
                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null, NGSolutionGlobals.GlobalEnumerations.DLFieldTypes.SEPERATOR);
                                versionInfo.Seperators.Add(tempField);
                                versionInfo.AddToDataMap(tempField);
                                tempField = null;
                            }
                        }

                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/DateFormats/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {

                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null, NGSolutionGlobals.GlobalEnumerations.DLFieldTypes.SETTING);
                                versionInfo.DateFormats.Add(tempField);
                                // Date format codes go to SettingMap; a match there triggers the
                                // two-byte look-ahead for a simple format and separator.
                                versionInfo.AddToSettingMap(tempField);
                                tempField = null;
                            }
                        }


                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/SimpleDateFormats/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {
                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null, NGSolutionGlobals.GlobalEnumerations.DLFieldTypes.SETTING);
                                // The parser looks up simple formats as a date format code
                                // followed by two more bytes, and UpdateDateFormattingSettings
                                // matches them against format plus separator values, so each value
                                // is that concatenation.
                                versionInfo.SimpleDateFormats.Add(tempField);
                                versionInfo.AddToSettingMap(tempField);
                                tempField = null;
                            }
                        }

                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/DateSeperators/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {
                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null, NGSolutionGlobals.GlobalEnumerations.DLFieldTypes.SETTING);
                                versionInfo.DateSeperators.Add(tempField);
                                // Date separators are typed SETTING but stored in DataMap, not
                                // SettingMap, because the parser looks up the two bytes after a
                                // date format in DataMap to find the separator.
                                versionInfo.AddToDataMap(tempField);
                                tempField = null;
                            }
                        }

                        foreach (XmlNode dataGroup in version.SelectNodes("DataDictionaries/GenderOptions/Group"))
                        {
                            string category = dataGroup.Attributes["name"].InnerText;
                            foreach (XmlNode FieldNode in dataGroup.SelectNodes("Fields/Field"))
                            {
                                tempField = new NGSolutionGlobals.DLParsingField(FieldNode.Attributes["name"].InnerText, FieldNode.Attributes["value"].InnerText, category, FieldNode.Attributes.Count > 2 ? FieldNode.Attributes["description"].InnerText : null, NGSolutionGlobals.GlobalEnumerations.DLFieldTypes.SETTING);
                                versionInfo.GenderOptions.Add(tempField);
                                versionInfo.AddToSettingMap(tempField);
                                tempField = null;
                            }
                        }

                        // A feature flag is raised only when its list has at least one entry, so
                        // code that tests the flag can then read element [0].
                        foreach (XmlNode Feature in version.SelectNodes("Settings/SupportedFeatures/Feature"))
                        {
                            // Names are upper-cased before matching, so their case in the file
                            // does not matter; unknown names are ignored.
                            switch (Feature.Attributes["name"].InnerText.ToUpper())
                            {
                                case "DATE_FORMATTING":
                                    if (versionInfo.DateFormats.Count > 0)
                                    {
                                        versionInfo.SupportDateFormats = true;
                                    }
                                    break;
                                case "GENDER_FORMATTING":
                                    if (versionInfo.GenderOptions.Count > 0)
                                    {
                                        versionInfo.SupportGenderOptions = true;
                                    }
                                    break;
                                case "DATE_SEPERATORS":
                                    if (versionInfo.DateSeperators.Count > 0)
                                    {
                                        versionInfo.SupportDateSeperators = true;
                                    }
                                    break;
                            }
                        }
                    }


                    // Reached only if every version parsed; any exception leaves init false so a
                    // later call can try again.
                    init = true;
                }
                catch (Exception)
                {
                    //Failed to parse codec file. Version not supported.
                    DLParsingGlobalDataVersions.Clear();
                }
            }
        }
    


        public static NGSolutionGlobals.DLParsingGlobalData GetDLParsingGlobalData(string Version)
        {
            if (init && !string.IsNullOrEmpty(Version))
            {
                     // The exact version text wins; otherwise a newer requested version falls back
                     // to the latest loaded data, and an older or unlisted one gets null.
                     if(DLParsingGlobalDataVersions.ContainsKey(Version))
            {
                return DLParsingGlobalDataVersions[Version];
            }
            else
            {
                // Versions that parse as numbers compare by number, so "1.10" and "1.95" are greater
                // than "1.9"; others compare as strings.
                System.Version requested, latest;
                // Example: with "1.9" loaded last, "2.0" parses as a Version greater than 1.9 and
                // gets the 1.9 data, while "1.5" is smaller and gets null. Version.TryParse needs
                // at least major.minor, so "2" takes the string comparison.
                if ((System.Version.TryParse(Version, out requested) && System.Version.TryParse(DLParsingGlobalDataVersions.Last().Key, out latest)) ? requested > latest : string.Compare(Version, DLParsingGlobalDataVersions.Last().Key) > 0)
                {
                    //Version is greater, use latest
                    return DLParsingGlobalDataVersions.Last().Value;
                }
            }
                                

            }
        
            // Also returned before Init succeeds and for null or empty requests.
            return null;
        }



        public static bool DLPBufferToDLPDom(ref NGSolutionGlobals.DLParsingParaCat paraCat, string buffer)
        {
            // A null paraCat or an empty buffer returns false and leaves paraCat unchanged.
            if (paraCat != null && !string.IsNullOrEmpty(buffer))
            {
                NGSolutionGlobals.DLParsingGlobalData globalData = paraCat.GlobalData;


                // Only these three versions are decoded byte by byte; any other version skips
                // straight to the date-format update and still returns true.
                if (paraCat.GlobalData.Version == "1.9" || paraCat.GlobalData.Version == "1.8" || paraCat.GlobalData.Version == "1.3")
                {

                    // When both the recorded default and the incoming buffer begin with two zero
                    // bytes, the version's demo buffer is parsed instead. DLPDomToDLPBuffer maps
                    // that demo buffer back to the recorded default.
                    if (paraCat.DefaultBuffer.StartsWith("0x00 0x00") && buffer.StartsWith("0x00 0x00"))
                    {
                        //54 products have no version settings. Query returns 32.
                        buffer = paraCat.GlobalData.DefaultDemoBuffer;
                    }


                    #region Parse Default Settings - Date Formats, Date Seperators and Gender

                    // The first entry of each list is the default. Resetting here means a setting
                    // absent from the buffer takes its default rather than keeping a value from an
                    // earlier parse; the support flag ensures the list has an entry.
                    if (paraCat.GlobalData.SupportDateSeperators)
                    {
                        paraCat.DateSeperator = paraCat.GlobalData.DateSeperators[0]; //Set Selected Date Seperator
                    }



                    if (paraCat.GlobalData.SupportDateFormats)
                    {
                        paraCat.DateFormat = paraCat.GlobalData.DateFormats[0]; //Set Selected Date Format
                    }



                    if (paraCat.GlobalData.SupportGenderOptions)
                    {
                        paraCat.GenderOption = paraCat.GlobalData.GenderOptions[0];//Set Selected Gender Format
                    }

                    //Detect Enabled
                    if (paraCat.EnableDisableParameter.CurrentValue.Value == "1")
                    {
                        // IsEnabled is only set true here; any value other than "1" leaves it as
                        // it was.
                        paraCat.IsEnabled = true;
                    }

                    #endregion


                    //Output ar list of fields
                    List<NGSolutionGlobals.DLParsingField> outputFields = new List<NGSolutionGlobals.DLParsingField>();

                    // "0xa1 0x0b " becomes "A1 0B ", so each token is one byte written as two
                    // upper-case hex digits.
                    buffer = buffer.Replace("0x", "").ToUpper();

                    string key = "";
                    List<string> dataBuffer = buffer.Split(' ').ToList();

                    if (dataBuffer.Count < 1)
                    {
                        //Codec Return empty buffer
                        return false;
                    }


                    // A trailing space after the last byte leaves an empty final token; removing
                    // it keeps it out of the key.
                    if (string.IsNullOrEmpty(dataBuffer[dataBuffer.Count - 1]))
                    {
                        //Remove empty last value
                        dataBuffer.RemoveAt(dataBuffer.Count - 1);
                    }


                    // Bytes are appended to key until it matches a code, so each code is one or
                    // two bytes. Setting codes are tried before data codes, and key is cleared
                    // after each handled match.
                    for (int i = 0; i < dataBuffer.Count; i++)
                    {
                        key += dataBuffer[i];

                        // A key found in SettingMap that is neither a date format nor a gender
                        // option, such as a bare simple-format code, is not cleared and keeps
                        // growing with the next bytes.
                        if (globalData.SettingMap.ContainsKey(key))
                        {
                            if (globalData.DateFormats.Contains(globalData.SettingMap[key]))
                            {
                                paraCat.DateFormat = globalData.SettingMap[key];

                                // Needs two more bytes after the date format. For format code F
                                // followed by bytes X and Y, a SettingMap entry for F+X+Y marks a
                                // simple date format, and X+Y is then looked up as the separator.
                                if (i + 2 < dataBuffer.Count)
                                {
                                    //Check for Simple Date Format; 2 bytes code
                                    string simpleDateCode = dataBuffer[i + 1] + dataBuffer[i + 2];

                                    //Check: repeat twice for 2 bytes settings codes
                                    if (globalData.SettingMap.ContainsKey(key + simpleDateCode))
                                    {
                                        //Default Simple Date
                                        //Set Simple Date Format
                                        paraCat.SimpleDateFormat = globalData.SettingMap[key + simpleDateCode];
                                        // Cleared again by UpdateDateFormattingSettings only if it
                                        // finds a matching simple format.
                                        paraCat.IsCustomDateFormat = false;
                                    }
                                    else
                                    {
                                        //Advance Date Format
                                        //Use Custom Date Format
                                        //Clear SimpleDateFormat
                                        paraCat.SimpleDateFormat = null;
                                        paraCat.IsCustomDateFormat = true;
                                    }


                                    // When X+Y is a known separator in DataMap, both bytes are
                                    // consumed by moving i ahead. Otherwise they stay in the
                                    // buffer to be read as the next codes, and the default
                                    // separator applies.
                                    if (globalData.DataMap.ContainsKey(simpleDateCode))
                                    {
                                        //Set Date Seperator
                                        paraCat.DateSeperator = globalData.DataMap[simpleDateCode];
                                        i += 2; //Increment by 2
                                    }
                                    else
                                    {
                                        paraCat.DateSeperator = globalData.DateSeperators[0];
                                    }

                                }
                                else
                                {
                                    // Fewer than two bytes follow the format, so the default
                                    // separator applies and IsCustomDateFormat keeps its earlier
                                    // value.
                                    paraCat.DateSeperator = globalData.DateSeperators[0];
                                }

                                key = "";
                            }
                            else if (globalData.GenderOptions.Contains(globalData.SettingMap[key]))
                            {
                                //Gender and Date Formats are the only settings supported
                                paraCat.GenderOption = globalData.SettingMap[key];

                                key = "";
                            }
                        }
                        else if (globalData.DataMap.ContainsKey(key))
                        {
                            // Each match appends the shared field object from DataMap, so a code
                            // repeated in the buffer yields the same field twice.
                            outputFields.Add(globalData.DataMap[key]);

                            key = "";
                        }
                        else if (key.Length == 4)
                        {
                            // Two bytes with no match end the attempt. "0000" marks the end of the
                            // list, so anything after it is ignored; any other unmatched pair is
                            // dropped and parsing resumes at the next byte.
                            if (key == "0000")
                            {
                                //End of list reached, stop processing
                                break;
                            }
                            else
                            {
                                //Unknown Code! skip
                                key = "";
                            }


                        }

                    }//End For: Loop through Buffer String


                    //Set the output fields in the paraCat

                    if (paraCat.Rules.Count == 0)
                    {
                        // A ParaCat with no rules gets one so that Rules[0] exists; only Rules[0]
                        // receives the decoded fields.
                        paraCat.Rules.Add(new NGSolutionGlobals.DLParsingRule("Untitled", paraCat.GlobalData));
                    }


                    //Set New Field Selection
                    paraCat.Rules[0].OutputFields.Clear();


                    foreach (NGSolutionGlobals.DLParsingField f in outputFields)
                    {
                        paraCat.Rules[0].OutputFields.Add(f);
                    }


                    // buffer is already stripped and upper-cased here, so the recorded default is
                    // normalized the same way before the comparison.
                    if (buffer == paraCat.DefaultBuffer.Replace("0x", "").ToUpper() || buffer == paraCat.GlobalData.DefaultDemoBuffer.Replace("0x", ""))
                    {
                        //Matches the default buffer
                        paraCat.Rules[0].RuleName = "Factory Defaults";
                    }
                }

                // Runs for every version, including those that skipped byte-level decoding.
                UpdateDateFormattingSettings(paraCat);

                return true;
            }

            return false;
        }


        private static void UpdateDateFormattingSettings(NGSolutionGlobals.DLParsingParaCat paraCat)
        {
            // string.Compare compares text, not numbers. "1.9" and "1.8" pass and "1.3" does not;
            // "1.10" does not pass either, because '1' sorts before '8'.
            if (string.Compare(paraCat.GlobalData.Version, "1.8") >= 0)
            {
                //Version with Simple Date Format Support

                if (paraCat.GlobalData.SupportDateFormats && paraCat.DateFormat != null && paraCat.DateSeperator != null)
                {
                    //Check if custom has been selected or simple date format
                    var simpleDateMatches = paraCat.GlobalData.SimpleDateFormats.Count(dd => dd.Value == paraCat.DateFormat.Value + paraCat.DateSeperator.Value);

                    //Atleast One Result
                    if (simpleDateMatches > 0)
                    {
                        paraCat.IsCustomDateFormat = false;
                        // Turns a custom format and separator pair back into the simple format
                        // whose value equals their concatenated codes. The count above is at least
                        // one, so FirstOrDefault finds a field; with no match the custom state is
                        // left as it is.
                        paraCat.SimpleDateFormat = paraCat.GlobalData.SimpleDateFormats.FirstOrDefault(d => d.Value == paraCat.DateFormat.Value + paraCat.DateSeperator.Value);
                    }
                }
            }
            
        }

        
        public static bool DLPDomToDLPBuffer(NGSolutionGlobals.DLParsingParaCat paraCat, out string buffer)
        {
            buffer = "";
            string body = "";

            // Other versions add nothing to body, so their buffer is all zero bytes,
            // paraCat.Memory bytes long.
            if (paraCat.GlobalData.Version == "1.9" || paraCat.GlobalData.Version == "1.8" || paraCat.GlobalData.Version == "1.3")
            {


                // The gender code is written only when it differs from the first option. The
                // parser restores that default itself when no gender code is present.
                if (paraCat.GlobalData.SupportGenderOptions && paraCat.GenderOption != null && paraCat.GenderOption != paraCat.GlobalData.GenderOptions[0])
                {
                    //Has custom gender setting
                    //Check if gender setting is not the default setting
                    body += paraCat.GenderOption.Value; //Apped gender settings if it is not default
                }

                // Date codes are written only when both formats and separators are supported. When
                // none are written, the parser falls back to the first format and separator.
                if (paraCat.GlobalData.SupportDateFormats && paraCat.GlobalData.SupportDateSeperators && paraCat.GlobalData.DateSeperators.Count > 0)
                {
                    if (paraCat.IsCustomDateFormat)
                    {
                        //Has Custom
                        if (paraCat.DateFormat != paraCat.GlobalData.DateFormats[0] || paraCat.DateSeperator != paraCat.GlobalData.DateSeperators[0])
                        {
                            body = body + paraCat.DateFormat.Value + paraCat.DateSeperator.Value; //Not the default date and seperator, add custom
                        }
                    }
                    else
                    {
                        //Simple Date
                        if (paraCat.SimpleDateFormat == null)
                        {
                            //Simple Date Format DateFormat + DateSeperator
                            if (paraCat.DateFormat != paraCat.GlobalData.DateFormats[0] || paraCat.DateSeperator != paraCat.GlobalData.DateSeperators[0])
                            {
                                //Date Format is not default, add non-default date format
                                body = body + paraCat.DateFormat.Value + paraCat.DateSeperator.Value; //Default date and seperator is not specified, add custom
                            }
                        }
                        else
                        {
                            // A simple format's value already contains the separator code, so no
                            // separator is appended after it.
                            body += paraCat.SimpleDateFormat.Value;  // Append Simple Date Format Setting; Double Byte
                        }
                    }
                }


                // Written after the settings, in rule order, so the parser meets the setting codes
                // before the data codes. Rules[0] must exist.
                foreach (NGSolutionGlobals.DLParsingField f in paraCat.Rules[0].OutputFields)
                {
                    body += f.Value;
                }

            }

            // Memory counts bytes and each byte is two hex digits: body "A10B" with Memory 4
            // becomes "A10B0000". A longer body is not cut.
            body = body.PadRight((int)paraCat.Memory * 2, '0');

            // Each pair becomes one "0xNN " token, so "A10B0000" gives "0xA1 0x0B 0x00 0x00" once
            // the trailing space is trimmed.
            for (int i = 0; i < body.Length; i += 2)
            {
                buffer += "0x" + body.Substring(i, 2) + " ";
            }

            buffer = buffer.Trim();

            // Reverses the substitution in DLPBufferToDLPDom: encoding the demo buffer for a
            // device whose default starts with two zero bytes returns that recorded default
            // instead.
            if (buffer.ToUpper() == paraCat.GlobalData.DefaultDemoBuffer.Trim().ToUpper() && paraCat.DefaultBuffer.StartsWith("0x00 0x00"))
            {
                buffer = paraCat.DefaultBuffer; //Return to 54 products factory defaults
            }

            return true;
        }


        public static void SetDefault(NGSolutionGlobals.DLParsingParaCat ParaCat, string buffer)
        {
            // Stored before parsing, because DLPBufferToDLPDom reads DefaultBuffer for the
            // zero-byte check and the "Factory Defaults" name.
            ParaCat.DefaultBuffer = buffer;

            if (buffer.StartsWith("0x00 0x00"))
            {
                // Defaults starting with two zero bytes carry no version settings, so the
                // version's demo buffer is decoded in their place.
                DLPBufferToDLPDom(ref ParaCat, ParaCat.GlobalData.DefaultDemoBuffer); //SDK version 54 or less
            }
            else
            {
                DLPBufferToDLPDom(ref ParaCat, buffer);
            }


            // Snapshots each rule's decoded fields as its defaults. The field objects are shared
            // with OutputFields; only the list is separate.
            foreach (var rule in ParaCat.Rules)
            {
                //Clear any set rules
                rule.DefaultOutputFields.Clear();
                foreach (var field in rule.OutputFields)
                {
                    rule.DefaultOutputFields.Add(field);
                }
            }

            if (ParaCat.GlobalData.Version == "1.9" || ParaCat.GlobalData.Version == "1.8" || ParaCat.GlobalData.Version == "1.3")
            {
                // Named this way even if the parsed buffer matched neither stored default, since
                // this buffer is the default by definition.
                ParaCat.Rules[0].RuleName = "Factory Defaults";
            }
        }

        public static void SetToDefault(NGSolutionGlobals.DLParsingParaCat ParaCat)
        {
            // Needs DefaultBuffer already set, as SetDefault does. Re-parsing replaces Rules[0]'s
            // output fields and resets the settings to what the default encodes;
            // DefaultOutputFields are left untouched.
            if (ParaCat.DefaultBuffer.StartsWith("0x00 0x00"))
            {
                //Return to 54 products factory defaults; no version settings

                DLPBufferToDLPDom(ref ParaCat, ParaCat.GlobalData.DefaultDemoBuffer);
            }
            else
            {
                DLPBufferToDLPDom(ref ParaCat, ParaCat.DefaultBuffer);
            }

            if (ParaCat.GlobalData.Version == "1.9" || ParaCat.GlobalData.Version == "1.8" || ParaCat.GlobalData.Version == "1.3")
            {
                // Renamed here as well, because the parse renames only when the normalized buffer
                // equals a stored default.
                ParaCat.Rules[0].RuleName = "Factory Defaults";
            }

        }

    }

   
}
