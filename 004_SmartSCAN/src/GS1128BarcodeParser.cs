/*
 * Splits a GS1-128 style barcode string into its Application Identifier fields. It exposes them as
 * typed properties, as a dictionary of "code|label|value" strings keyed by AI code, and as an
 * ordered list of rows. The constructor strips parentheses and runs ParseBarcode once, so every
 * result is ready when the object exists. ParseBarcode reads the leading two characters and hands
 * the string by reference to a per-AI method, which calls GetMatch to cut the matched field off
 * the front. When a field does not fit, the caller drops a character and the loop tries again from
 * the next position.
 */
using System;
using System.Collections.Generic;

using System.Text.RegularExpressions;

namespace SmartSCAN
{
    /// <summary>
    /// One instance parses one barcode and is never reset, so each new barcode needs a new
    /// instance.
    /// </summary>
    public class GS1128BarcodeParser
    {
        private string _barcode = "";

        /// <summary>
        /// These flags are set only when a field was actually stored, and IsValidLegacyLabel reads
        /// HasGTIN and HasProductCode.
        /// </summary>
        public bool HasGTIN = false;
        public bool HasSSCC = false;
        public bool HasProductCode = false;

        public string SSCC { get; set; } = "";
        public string GTIN { get; set; } = "";
        public string BatchNumber { get; set; } = "";
        public string SerialNumber { get; set; } = "";
        public string ParsedProductCode { get; set; } = "";
        public string ProductVariant { get; set; } = "";
        /// <summary>
        /// Stays 0 unless AI 37 is present and its digits parse as an int; a value too large for
        /// int leaves it at 0 while the raw text is still recorded.
        /// </summary>
        public int CountOfTradeItems { get; set; }

        /// <summary>
        /// Joins the 240 product code and the AI 20 variant with a slash, so code ABC and variant
        /// 02 give ABC/02; a blank variant yields the code alone.
        /// </summary>
        public string ProductCode { get
            {
                if(!string.IsNullOrWhiteSpace(ProductVariant))
            {
                    return ParsedProductCode + "/" + ProductVariant;

                } else
                {
                    return ParsedProductCode;
                }
            } }

        //protections
        private int _loopLimit = 20;

        /// <summary>
        /// Keyed by AI code, so a barcode that repeats an AI makes Dictionary.Add throw out of the
        /// constructor; only the variant uses TryAdd and keeps its first value.
        /// </summary>
        public Dictionary<string, string> ParsedBarcodes = new Dictionary<string, string>();
        /// <summary>
        /// Gets one row per stored field in the order the fields were read, including repeats of AI
        /// 20 that the dictionary skips.
        /// </summary>
        public List<AIValueRow> AiValues = new List<AIValueRow>();

        public GS1128BarcodeParser(string barcode)
        {

            // Human-readable input such as (01)...(10)... becomes the plain concatenated string
            // that the AI patterns expect.
            _barcode = barcode.Replace(")", "").Replace("(", "");

            ParseBarcode(_barcode);

        }

        private void ParseBarcode(string barcode)
        {
            Int32 numOfLoops = 0;
            string aiMatch = "";
            string aiCode = "";
            var aiDisplayString = "";
            bool breakLoop = false;

            while (barcode.Length > 1)
            {
                // On the twentieth pass the loop stops before reading anything, so at most
                // nineteen fields or skipped characters are handled.
                numOfLoops++;

                //Failsafe
                if (numOfLoops == _loopLimit)
                {
                    break;
                }

                // Every dispatch keys on two characters; the three-character AIs 240, 310 and 311
                // are checked inside their case.
                aiDisplayString = barcode.Substring(0, 2);

                switch (aiDisplayString)
                {
                    //*SSCC
                    case "00":
                        aiMatch = ParseAISSCC(aiDisplayString, ref barcode, ref aiCode);
                        break;

                    //*EAN
                    case "01":
                    case "02":
                        aiMatch = ParseGTIN(aiDisplayString, ref barcode, ref aiCode);
                        break;

                    //*Batch number
                    case "10":
                        aiMatch = ParseBatch(aiDisplayString, ref barcode, ref aiCode);
                        break;

                    //*Production Date (YYMMDD)
                    case "11":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Production Date");
                        break;

                    // Due Date (YYMMDD)
                    case "12":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Due Date");
                        break;

                    // Packaging Date (YYMMDD)
                    case "13":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Packing Date");
                        break;


                    // Best Before Date (YYMMDD)
                    case "15":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Best Before Date");
                        break;

                    // Sell By Date (YYMMDD)
                    case "16":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Sell By Date");
                        break;

                    // Expiration Date (YYMMDD)
                    case "17":
                        aiMatch = ParseDate(aiDisplayString, ref barcode, ref aiCode, "Expiration Date");
                        break;

                    // Serial Number
                    case "21":
                        aiMatch = ParseSerialNumber(aiDisplayString, ref barcode, ref aiCode);
                        break;


                    // Count of Trade Items
                    case "37":
                        aiMatch = ParseTradeItems(aiDisplayString, ref barcode, ref aiCode);
                        break;

                    // Additional Product Identification assigned by the manufacturer
                    case "24":
                        if (barcode.Length >= 3)
                        {
                            // Only 240 is parsed; any other 24x prefix loses one character and the
                            // next pass rereads from there.
                            if (barcode.Substring(0, 3) == "240")
                            {
                                aiDisplayString = barcode.Substring(0, 3);
                                aiMatch = ParseProductCode(aiDisplayString, ref barcode, ref aiCode);
                            }
                            else
                            {
                                barcode = barcode.Substring(1);
                            }
                        }
                        else
                        {
                            // A lone "24" at the end cannot hold a field, so parsing stops.
                            breakLoop = true;
                        }

                        break;

                    // PRODUCT VARIANT
                    case "20":
                        aiMatch = ParseProductVariant(aiDisplayString, ref barcode, ref aiCode);
                        break;

                    //*NET WEIGHT (kg)
                    case "31":
                        if(barcode.Length >= 3)
                        {
                            if (barcode.Substring(0, 3) == "310" || barcode.Substring(0, 3) == "311")
                            {
                                // AIs 310n and 311n are a four-character AI plus six fixed digits,
                                // so ten characters are skipped without storing the weight; a
                                // shorter remainder ends parsing.
                                if (barcode.Length > 10)
                                {
                                    barcode = barcode.Substring(10);
                                }
                                else
                                {
                                    breakLoop = true;
                                }

                            }
                            else
                            {
                                // Other 31x codes are dropped two characters at a time without
                                // being parsed.
                                barcode = barcode.Substring(2);

                            }

                        }
                        else
                        {
                            breakLoop = true;
                        }
                        break;

                    //*2D Barcode
                    default:
                        // An unknown prefix on the first pass means nothing is parsed at all.
                        // Later, unknown characters are skipped one by one, which lets the loop
                        // resynchronise after a value it could not place.
                        if (numOfLoops == 1)
                        {
                            breakLoop = true;
                        }
                        else
                        {
                            barcode = barcode.Substring(1, barcode.Length - 1);
                        }

                        break;
                }
                if (breakLoop)
                {
                    break;
                }

            }

        }

        
        /// <summary>
        /// An SSCC is kept only when exactly 18 characters follow the AI. GetMatch has already
        /// removed the matched text, so a wrong length discards it and drops one more character.
        /// </summary>
        private string ParseAISSCC(string ai, ref string barcode, ref string aiCode)
        {
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);

            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                if(aiMatch.Length == 18)
                {
                    SSCC = aiMatch;
                    HasSSCC = true;
                    ParsedBarcodes.Add(aiCode, aiCode + "|SSCC|" + aiMatch);
                    AiValues.Add(new AIValueRow(aiCode, "SSCC", aiMatch));
                } else
                {
                    barcode = barcode.Substring(1, barcode.Length - 1);
                }
                
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }

   

        /// <summary>
        /// Handles AIs 01 and 02 alike and stores both in GTIN, so a later one overwrites the
        /// property. Only a 14-character value is accepted.
        /// </summary>
        private string ParseGTIN( string ai, ref string barcode, ref string aiCode )
        {
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                if (aiMatch.Length == 14)
                {
                    GTIN = aiMatch;
                    HasGTIN = true;
                    ParsedBarcodes.Add(aiCode, aiCode + "|GTIN|" + aiMatch);
                    AiValues.Add(new AIValueRow(aiCode, "GTIN", aiMatch));           
                } else
                {
                    barcode = barcode.Substring(1, barcode.Length - 1);
                }
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }
            return aiMatch;
        }


        /// <summary>
        /// Unlike SSCC and GTIN, no length check applies here: any nonblank match is stored,
        /// bounded only by the instruction's MinLength and MaxLength.
        /// </summary>
        private string ParseBatch(string ai, ref string barcode, ref string aiCode)
        {
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                BatchNumber = aiMatch;
                ParsedBarcodes.Add(aiCode, aiCode + "|Batch|" + aiMatch);
                AiValues.Add(new AIValueRow(aiCode, "Batch", aiMatch));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }

        private string ParseDate(string ai, ref string barcode, ref string aiCode, string description)
        {
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                // The stored value is the formatted date, not the raw digits. An invalid date
                // stores an empty string but still consumes the field.
                string dateString = FormatToDateString(aiMatch);
   
                
                ParsedBarcodes.Add(aiCode, aiCode + "|" + description + "|" + dateString);
                AiValues.Add(new AIValueRow(aiCode, description, dateString));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }


        private string ParseSerialNumber(string ai, ref string barcode, ref string aiCode)
        {
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                SerialNumber = aiMatch;
                ParsedBarcodes.Add(aiCode, aiCode + "|Serial Number|" + aiMatch);
                AiValues.Add(new AIValueRow(aiCode, "Serial Number", aiMatch));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }

        private string ParseTradeItems(string ai, ref string barcode, ref string aiCode)
        {

            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                int i = 0;
                if (int.TryParse(aiMatch, out i))
                {
                    CountOfTradeItems = i;
                }
                 
                // The raw text is recorded even when the int parse failed, so this row and
                // CountOfTradeItems can disagree.
                ParsedBarcodes.Add(aiCode, aiCode + "|Count of Trade Items|" + aiMatch);
                AiValues.Add(new AIValueRow(aiCode, "Count of Trade Items", aiMatch));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }

        private string ParseProductCode(string ai, ref string barcode, ref string aiCode)
        { //"Product Code"
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                ParsedProductCode = aiMatch;
                HasProductCode = true;
                
                ParsedBarcodes.Add(aiCode, aiCode + "|Product Code|" + aiMatch);
                AiValues.Add(new AIValueRow(aiCode, "Product Code", aiMatch));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }

        /// <summary>
        /// Unlike the other field methods, this one uses TryAdd for the dictionary. A repeated AI
        /// 20 therefore passes silently there, while ProductVariant takes the last occurrence and
        /// AiValues gets a row for each.
        /// </summary>
        private string ParseProductVariant(string ai, ref string barcode, ref string aiCode)
        { //"Additional product identification"
            string aiMatch = GetMatch(ai, ref barcode, ref aiCode);
            if (!string.IsNullOrWhiteSpace(aiMatch))
            {
                ProductVariant = aiMatch;

                ParsedBarcodes.TryAdd(aiCode, aiCode + "|Product Variant|" + aiMatch);
                AiValues.Add(new AIValueRow(aiCode, "Product Variant", aiMatch));
            }
            else
            {
                barcode = barcode.Substring(1, barcode.Length - 1);
            }

            return aiMatch;
        }




        /// <summary>
        /// Builds an anchored regex from the instruction for ai, cuts the match out of barcode, and
        /// returns the value without its AI code, or an empty string when nothing matched. It also
        /// sets aiCode from the instruction, not from ai.
        /// </summary>
        private string GetMatch(string ai, ref string barcode, ref string aiCode)
        {
         
            HelperFunctions.AIInstructions gs1Instruction = HelperFunctions.GS1AIInstructions[ai];

            string aiMatch = "";

            if (gs1Instruction != null)
            {
                aiCode = gs1Instruction.AICode;

                // Type 2 allows letters, digits, whitespace and a set of symbols, while type 3
                // allows digits only. Any other type leaves the match empty, so the caller skips a
                // character. The quantifier is greedy: a field takes up to MaxLength characters
                // and ends early only at a character outside the class, such as a group separator.
                switch (gs1Instruction.Type)
                {
                    case 2:
                        string test = @"^" + gs1Instruction.AICode + @"[a-zA-Z0-9!@#$%*-/\\.\s]{" + gs1Instruction.MinLength + "," + gs1Instruction.MaxLength + @"}";
                        aiMatch = Regex.Match(barcode,test).ToString();
                        break;

                    case 3:
                        // Build the regex to find a match 
                        string reg = @"^" + @gs1Instruction.AICode + Convert.ToString(@"\d{") + gs1Instruction.MinLength + "," + gs1Instruction.MaxLength + @"}";
                        aiMatch = Regex.Match(barcode, reg).ToString();
                        break;
                }
            }

            // Regex.Replace removes every occurrence of the matched text, not only the leading
            // one, and the remainder is what the next pass reads.
            if (aiMatch.Length > 0)
            {

                // Strip the matched values off of the original barcode
                // Rebuild the barcode to ensure that the remaining values are still there to be parsed
                barcode = Regex.Replace(barcode, Regex.Escape(aiMatch), "");

                // Strip off the currently matched barcode AI value
                Regex aiRegex = new Regex(Regex.Escape(aiCode));
                // Only the first occurrence of the AI code is dropped, which is the prefix the
                // pattern anchored on. For example, 0112345678901231 becomes 12345678901231, 14
                // characters, which ParseGTIN accepts.
                aiMatch = aiRegex.Replace(aiMatch, "", 1);
            }
            // Return
            return aiMatch;
        }


        private string FormatToDateString(string parsedDate)
        {
            string formattedDate = "";
            try
            {
                // Two-digit years below 90 go to the 2000s and the rest to the 1900s, so a leading
                // 45 becomes 2045 and 95 becomes 1995.
                if (Convert.ToInt32(parsedDate.Substring(0, 2)) < 90)
                    parsedDate = "20" + parsedDate;
                else
                    parsedDate = "19" + parsedDate;

                // Output is day/month/four-digit year. A day of 00, non-digits or input shorter
                // than two characters throws, and the catch leaves the result as an empty string.
                formattedDate = DateTime.ParseExact(parsedDate, "yyyyMMdd", System.Globalization.CultureInfo.InvariantCulture).ToString("dd/MM/yyyy");
            }
            catch (Exception )
            {
            }
            return formattedDate;
        }


        /// <summary>
        /// True only when a GTIN or 240 product code was stored and both a serial number and a
        /// batch number are nonblank.
        /// </summary>
        public bool IsValidLegacyLabel()
        {
            if ((HasGTIN == true || HasProductCode == true) &&
               (!string.IsNullOrWhiteSpace(this.SerialNumber)
               && !string.IsNullOrWhiteSpace(this.BatchNumber)))
            {
                return true;
            }
            else
            {
                return false;
            }

        }


     
    }
}
