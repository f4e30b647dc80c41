/*
 * Emits a client-side JavaScript library of date and time helpers into an ASP.NET Page, one script
 * block per function. Each Register method first calls the registrars of the helpers its function
 * calls, then registers its own block under a key equal to the function name. Because the page
 * keeps one block per key, shared helpers such as the trim and empty checks are emitted once,
 * however many registrars pull them in. Dates are handled as 'd.m.yyyy' text without leading zeros
 * and times as 'h:mm'. Parsers fall back to a fixed value, and validity checks compare a
 * parsed-and-reformatted value with a plainly reformatted copy of the input.
 */
using System.Web.UI;

namespace Ixleria.Torlafen.Activities.Shared
{
  /// <summary>
  /// Holds only static registrars and no fields, so all per-page state lives in the Page's script
  /// registry.
  /// </summary>
  public class JSFunctions
  {
    /// <summary>
    /// Registers Activities_CompleteDate, which turns a partly typed 'd', 'd.m' or 'd.m.y' entry
    /// into a full 'd.m.yyyy' string, choosing the next matching future day when month or year is
    /// left out.
    /// </summary>
    public static void RegisterDateCompletionJSFunction(Page page)
    {
      RegisterGetFormatedDateJSFunction(page);
      RegisterGetFormatedDate2JSFunction(page);
      RegisterTrimJSFunction(page);
      RegisterCreateDateJSFunction(page);
      // The year-expansion registrar also brings in Activities_GetActualYear and
      // Activities_IsEmpty, which the completion script calls directly or through
      // Activities_FullYear.
      RegisterFullYearJSFunction(page);

      // Parts are compared as strings against numbers, so JavaScript coerces them and non-numeric
      // parts give NaN and fail every range test. With today on day 20 of month 5, '12' becomes
      // day 12 of month 6 and '25' stays in month 5; month 13 rolls into January through the Date
      // constructor. '3.2' moves to next year because month 2 is already past, while '25.5' stays
      // in this year. Text with a trailing dot falls into the shorter case. A full year from 1950
      // to 2049 is used as given; from 2050 up, day and month are normalized in the current year
      // and the typed year text is appended. Anything else returns the input unchanged.
      string JS = @"
              <script type='text/javascript'>
              // <![CDATA[
              <!--
                function Activities_CompleteDate(text)
                {
                    OldDateValue = text;

                    date = new Date();
                    day = date.getDate();
                    month = date.getMonth() + 1;
                    year = date.getFullYear();
                    DateParts = OldDateValue.split('.');
                    DateParts[0] = Activities_Trim(DateParts[0],'both');

                    switch (DateParts.length)
                    {
                        case 1:
                          if (DateParts[0] > 0 && DateParts[0] < 32)
                          {
                              if (day > DateParts[0])
                              {
                                  month++;
                              }
                              date = Activities_CreateDate(DateParts[0], month, year);
                              return Activities_GetFormatedDate(date);
                          }
                          break;
                        case 2:							
                          DateParts[1] = Activities_Trim(DateParts[1],'both');
                          if(DateParts[1] == '')
                          {
                            if (DateParts[0] > 0 && DateParts[0] < 32)
                            {
                                if (day > DateParts[0])
                                {
                                    month++;
                                }
                                date = Activities_CreateDate(DateParts[0], month, year);
                                return Activities_GetFormatedDate(date);
                            }
                          }
                          if (DateParts[1] > 0 && DateParts[1] < 13 && DateParts[0] > 0 && DateParts[0] < 32)
                          {
                              if ((DateParts[1] < month) || (DateParts[0] < day && DateParts[1] == month ))
                              {
                                  year++;
                              }
                              date = Activities_CreateDate(DateParts[0], DateParts[1], year);
                              return Activities_GetFormatedDate(date);
                          }
                          break;
                        case 3:
                          DateParts[1] = Activities_Trim(DateParts[1],'both');
                          DateParts[2] = Activities_Trim(DateParts[2],'both');
                          if(DateParts[2] == '')
                          {
                              if (DateParts[1] > 0 && DateParts[1] < 13 && DateParts[0] > 0 && DateParts[0] < 32)
                              {
                                  if ((DateParts[1] < month) || (DateParts[0] < day && DateParts[1] == month ))
                                  {
                                      year++;
                                  }
                                  date = Activities_CreateDate(DateParts[0], DateParts[1], year);
                                  return Activities_GetFormatedDate(date);
                              }
                          }
                          else
                          {

                              DateParts[2] = Activities_FullYear(DateParts[2]);
                              if (DateParts[1] > 0 && DateParts[1] < 13 && DateParts[0] > 0 && DateParts[0] < 32)
                              {
                                 if (DateParts[2] > 1949 && DateParts[2] < 2050) {
                                    date = Activities_CreateDate(DateParts[0], DateParts[1], DateParts[2]);
                                    return Activities_GetFormatedDate(date);
                                 }

                                 if (DateParts[2] >= 2050) {
                                    date = Activities_CreateDate(DateParts[0], DateParts[1], Activities_GetActualYear());
                                    return Activities_GetFormatedDate2(date) + DateParts[2];
                                 }
                              }
                          }
                          break;
                    }
                    return OldDateValue;
                }
              // ]]>
              // -->
              </script>";

      // The key matches the function name, so a second call for the same page adds no second copy
      // of the block.
      page.RegisterClientScriptBlock("Activities_CompleteDate", JS);
    }

    /// <summary>
    /// Registers Activities_IsDate, which is true only when the text names a real calendar day in
    /// 'd.m.y' form with a year from 1900 to 2100 after expansion.
    /// </summary>
    public static void RegisterIsDateJSFunction(Page page)
    {
      RegisterGetFormatedDateJSFunction(page);
      RegisterFormatFormDateJSFunction(page);
      RegisterParseDateJSFunction(page);

      // Parsing then reformatting lets the Date constructor expose impossible days: '31.2' of any
      // year rolls over into March, so its formatted text differs from the normalized input and
      // the check fails. Leading zeros and short years are accepted because both sides pass
      // through the same normalization.
      string JS = @"
              <script type='text/javascript'>
              // <![CDATA[
              <!--
                function Activities_IsDate(text)
                {
                     return (Activities_GetFormatedDate(Activities_ParseDate(text)) == Activities_FormatFormDate(text))
                }
              // ]]>
              // -->
              </script>";
      page.RegisterClientScriptBlock("Activities_IsDate", JS);
    }

    /// <summary>
    /// Registers Activities_Trim, which removes the space character (code 32) from the chosen side
    /// or sides of a string; the func argument must be 'left', 'right' or 'both'.
    /// </summary>
    public static void RegisterTrimJSFunction(Page page)
    {
      // Only code 32 counts as blank, so tabs and other whitespace are kept. The right-hand scan
      // starts at arg.length, where charCodeAt gives NaN, which the isNaN test skips. For an
      // all-space string both positions stay -1 and substring(-1, 0) yields an empty string, as
      // does an empty argument.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                function Activities_Trim(arg,func) 
                {
                    var trimvalue = '';
                    arglen = arg.length;
                    if (arglen < 1) return trimvalue;

                    if (func == 'left' || func== 'both') {
                        i = 0;
                        pos = -1;
                        while (i < arglen) {
                            if (arg.charCodeAt(i) != 32 && !isNaN(arg.charCodeAt(i))) {
                                pos = i;
                                break;
                            }
                            i++;
                        }
                    }

                    if (func == 'right' || func== 'both') {
                        var lastpos = -1;
                        i = arglen;
                        while (i >= 0) {
                            if (arg.charCodeAt(i) != 32 && !isNaN(arg.charCodeAt(i))) {
                                lastpos = i;
                                break;
                            }
                            i--;
                        }
                    }

                    if (func == 'left') {
                        trimvalue = arg.substring(pos,arglen-1);
                    }

                    if (func == 'right') {
                        trimvalue = arg.substring(0,lastpos+1);
                    }

                    if (func == 'both') {
                        trimvalue = arg.substring(pos,lastpos + 1);
                    }

                    return trimvalue;
                }
                // ]]>
                //-->
                </script>";
      page.RegisterClientScriptBlock("Activities_Trim", JS);
    }

    /// <summary>
    /// Registers Activities_CreateDate, which builds a Date from a 1-based month; out-of-range day
    /// or month values roll over into neighbouring months or years, as the Date constructor does.
    /// </summary>
    public static void RegisterCreateDateJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_CreateDate(d,m,y) 
                    {
                        var newDate = new Date(y, m - 1, d);
                        return newDate;
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_CreateDate", JS);
    }

    /// <summary>
    /// Registers Activities_CreateDateFromString, which returns a Date for valid 'd.m.y' text and
    /// null otherwise, so callers can tell a real date from the parser's fallback value.
    /// </summary>
    public static void RegisterCreateDateFromStringJSFunction(Page page)
    {
      RegisterParseDateJSFunction(page);
      RegisterIsDateJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_CreateDateFromString(date) 
                    {
                        if(Activities_IsDate(date))
                        {
                            return(Activities_ParseDate(date));                        
                        }
                        else
                        {
                            return null;
                        }
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_CreateDateFromString", JS);
    }

    /// <summary>
    /// Registers Activities_GetFormatedDate, giving 'd.m.yyyy' with no leading zeros, for example
    /// 5.3 rather than 05.03; this is the form the date checks compare against.
    /// </summary>
    public static void RegisterGetFormatedDateJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_GetFormatedDate(myDate) 
                    {
                        return (myDate.getDate() + '.' + (myDate.getMonth()+1) + '.' + myDate.getFullYear())
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_GetFormatedDate", JS);
    }
    /// <summary>
    /// Registers Activities_GetFormatedDate2, the same text without the year but keeping the
    /// trailing dot, so a caller can append its own year.
    /// </summary>
    public static void RegisterGetFormatedDate2JSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_GetFormatedDate2(myDate) 
                    {
                        return (myDate.getDate() + '.' + (myDate.getMonth()+1) + '.')
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_GetFormatedDate2", JS);
    }

    /// <summary>
    /// Registers Activities_GetActualYear, the four-digit year of the browser's clock.
    /// </summary>
    public static void RegisterGetActualYearJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_GetActualYear() 
                    {
                        var actDate = new Date();
                        return (actDate.getFullYear());
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_GetActualYear", JS);
    }

    /// <summary>
    /// Registers Activities_FormatFormDate, which normalizes three-part dot-separated text by
    /// dropping leading zeros from day and month and expanding the year; other input is returned as
    /// is.
    /// </summary>
    public static void RegisterFormatFormDateJSFunction(Page page)
    {
      RegisterIsEmptyJSFunction(page);
      RegisterRemoveZeroJSFunction(page);
      RegisterFullYearJSFunction(page);
      // Activities_RemoveZero returns numbers, so '05.03.7' becomes 5.3 followed by the expanded
      // year. Non-numeric day or month parts turn into NaN in the text, which makes any later
      // comparison with a parsed date fail.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_FormatFormDate(value)
                    {
                        if(!Activities_IsEmpty(value))
                        {
                            var arr = value.split('.');
                            if (arr.length == 3)
                            {
                                var d = Activities_RemoveZero(arr[0]);
                                var m = Activities_RemoveZero(arr[1]);
                                var y = Activities_FullYear(arr[2]);
                              
                                return(d + '.' + m + '.' + y);
                            }
                            else
                            {  
                                return(value);
                            }
                        }
                        else
                        {
                            return(value);
                        }  
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_FormatFormDate", JS);
    }

    /// <summary>
    /// Registers Activities_FullYear, which completes a one- to three-digit year from the leading
    /// digits of the current year.
    /// </summary>
    public static void RegisterFullYearJSFunction(Page page)
    {
      RegisterIsEmptyJSFunction(page);
      RegisterGetActualYearJSFunction(page);
      // The integer prefix is a number and value is a string, so + concatenates: with a current
      // year of 2031, '7' gives 203 + '7' = '2037', '45' gives '2045' and '045' gives '2045'. Four
      // characters are returned unchanged and empty input is returned as it came. Length is
      // counted on the raw text, so a space counts as a digit position.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_FullYear(value)
                    {
                        if(!Activities_IsEmpty(value))
                        {
                            switch(value.length)
                            {
                                case 1:
                                    var YearTmp = parseInt(Activities_GetActualYear()/10)
                                    return(YearTmp + value);
                                case 2: 
                                    var YearTmp = parseInt(Activities_GetActualYear()/100)
                                    return(YearTmp + value);
                                case 3:
                                    var YearTmp = parseInt(Activities_GetActualYear()/1000)
                                    return(YearTmp + value);
                                case 4:
                                    return(value);
                                default:
                                    // return(Activities_GetActualYear());
                                    return 'value'; 
                            }
                        }
                        else
                        {
                            return(value);
                        }
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_FullYear", JS);
    }

    /// <summary>
    /// Registers Activities_ParseDate, which turns 'd.m.y' text into a Date when day is 0 to 31,
    /// month 1 to 12 and the expanded year 1900 to 2100.
    /// </summary>
    public static void RegisterParseDateJSFunction(Page page)
    {
      RegisterIsEmptyJSFunction(page);
      RegisterRemoveZeroJSFunction(page);
      RegisterFullYearJSFunction(page);
      RegisterIsIntegerInRangeJSFunction(page);
      RegisterCreateDateJSFunction(page);
      // Appending '' lets numbers and other values be split like strings. Day 0 is accepted here
      // and becomes the last day of the previous month through the Date constructor;
      // Activities_IsDate then rejects it because the reformatted text differs. The fallback new
      // Date(1, -1, 1) maps year 1 to 1901 and month -1 back to December 1900.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_ParseDate(val) 
                    {
                        var input = val + ''; 
                          
                        if (!Activities_IsEmpty(input)) {
                          
                            var arr = input.split('.')
                            if (arr.length == 3) {
                            
                            var d = arr[0]
                            var m = arr[1]
                            var y = arr[2]
                              
                            if (Activities_IsIntegerInRange(Activities_RemoveZero(d),0,31) && Activities_IsIntegerInRange(Activities_RemoveZero(m),1,12) && Activities_IsIntegerInRange(Activities_FullYear(y),1900,2100))
                                return (Activities_CreateDate(Activities_RemoveZero(d),Activities_RemoveZero(m), Activities_FullYear(y)))
                            }   
                        }
                        return (Activities_CreateDate(1,0,1))
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_ParseDate", JS);
    }

    /// <summary>
    /// Registers Activities_IsEmpty, which treats a string made only of spaces as empty; the value
    /// must be a string or something with length and charCodeAt.
    /// </summary>
    public static void RegisterIsEmptyJSFunction(Page page)
    {
      RegisterTrimJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_IsEmpty(value)
                    {
                        val = Activities_Trim(value,'both')
                        return (val.length == 0)
                    } 
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_IsEmpty", JS);
    }

    /// <summary>
    /// Registers Activities_IsInt, relying on loose equality: '12' gives 12 == '12', true; '12.5'
    /// gives 12 against '12.5', false; '' gives NaN, false.
    /// </summary>
    public static void RegisterIsIntJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_IsInt(value)
                    {
                        return (parseInt(value) == value)
                    }
                // ]]>
                //-->
                </script>";
      page.RegisterClientScriptBlock("Activities_IsInt", JS);
    }

    /// <summary>
    /// Registers Activities_IsIntegerInRange, with both bounds inclusive; string input is compared
    /// numerically after the integer check.
    /// </summary>
    public static void RegisterIsIntegerInRangeJSFunction(Page page)
    {
      RegisterIsIntJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_IsIntegerInRange(value, min, max)
                    {
                        return (Activities_IsInt(value) && (value >= min) && (value <= max))
                    }
                // ]]>
                //-->
                </script>";
      page.RegisterClientScriptBlock("Activities_IsIntegerInRange", JS);
    }

    /// <summary>
    /// Registers Activities_RemoveZero, which divides by 1 to coerce text to a number, so '08'
    /// becomes 8 and '' becomes 0, while non-numeric text becomes NaN.
    /// </summary>
    public static void RegisterRemoveZeroJSFunction(Page page)
    {
      RegisterIsIntJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_RemoveZero(value)
                    {                        
                      return (value/1);
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_RemoveZero", JS);
    }

    /// <summary>
    /// Registers Activities_AddDay, which rebuilds the date from year, month and day plus the
    /// offset, so the result rolls across month and year ends, accepts negative days, and is at
    /// midnight whatever the input's time of day.
    /// </summary>
    public static void RegisterAddDayJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_AddDay(date, days) 
                    {
                        var newDate = new Date(date.getFullYear(), date.getMonth(), date.getDate() + days);
                        return newDate;
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_AddDay", JS);
    }

    /// <summary>
    /// Registers Activities_GetMonday, returning the Monday of the week that contains the date,
    /// with weeks running Monday to Sunday.
    /// </summary>
    public static void RegisterGetMondayJSFunction(Page page)
    {
      RegisterAddDayJSFunction(page);
      // getDay gives 0 for Sunday, which is mapped to 7 so Sunday belongs to the week before it: a
      // Wednesday (3) moves by 1 - 3 = -2 days, a Sunday by -6 and a Monday by 0.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_GetMonday(date) 
                    {
                        var mondaydiffrence = date.getDay()==0?7:date.getDay();
                        var newDate = Activities_AddDay(date, 1 - mondaydiffrence );
                        return newDate;
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_GetMonday", JS);
    }

    /// <summary>
    /// Sets focus to the element with the given client id once the page loads; JSBlockID is the
    /// registry key, so each control needing focus needs its own key or only the first registration
    /// is kept.
    /// </summary>
    public static void RegisterFocusToFirstFunction(string ClientID, string JSBlockID, Page page)
    {
      // A startup script is placed after the form's elements, so the element exists when this
      // runs. The catch swallows the error when the element is missing, cannot take focus, or
      // document.all is unavailable, leaving focus unchanged.
      string JS = @"
              <script type='text/javascript'>
              // <![CDATA[
              <!--
                try
                {
                    document.all['" + ClientID + @"'].focus();
                }
                catch(e)
                {}
              // ]]>
              // -->
              </script>";
      page.RegisterStartupScript(JSBlockID, JS);
    }

    /// <summary>
    /// Registers Activities_GetMinutesFromFromTimeString, which converts valid 'h:mm' text into
    /// minutes since midnight and returns 0 for anything invalid, so a real '0:00' and bad input
    /// give the same result.
    /// </summary>
    public static void RegisterGetMinutesFromFromTimeStringJSFunction(Page page)
    {
      RegisterIsTimeJSFunction(page);
      // The multiplication coerces h, and m - 0 makes m a number so + adds instead of
      // concatenating: '7:05' gives 7 * 60 + 5 = 425.
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_GetMinutesFromFromTimeString(value) 
                    {
                        if(Activities_IsTime(value))
                        {
                            var arr = value.split(':')
                            if (arr.length == 2) 
                            {
                              var h = arr[0];
                              var m = arr[1];
                              return (h * 60 + (m - 0));
                            }
                            else
                            {
                              return 0;
                            }
                        }
                        else
                        {
                            return 0;
                        }
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_GetMinutesFromFromTimeString", JS);
    }

    /// <summary>
    /// Registers Activities_IsTime, true for 'h:m' text with hour 0 to 23 and minute 0 to 59.
    /// </summary>
    public static void RegisterIsTimeJSFunction(Page page)
    {
      RegisterFormatFromTimeJSFunction(page);
      RegisterParseTimeJSFunction(page);
      // Both sides reformat to 'h:mm', so '7:5' and '07:05' pass as '7:05'. '25:00' fails because
      // the parser falls back to '0:00' while the plain reformat keeps '25:00'.
      string JS = @"
              <script type='text/javascript'>
              // <![CDATA[
              <!--
                function Activities_IsTime(value)
                {
                     return (Activities_FormatFromTime(Activities_ParseTime(value)) == Activities_FormatFromTime(value))
                }
              // ]]>
              // -->
              </script>";
      page.RegisterClientScriptBlock("Activities_IsTime", JS);
    }

    /// <summary>
    /// Registers Activities_FormatFromTime, which reformats two-part colon text through
    /// Activities_CreateTime without any range check and returns other input unchanged.
    /// </summary>
    public static void RegisterFormatFromTimeJSFunction(Page page)
    {
      RegisterIsEmptyJSFunction(page);
      RegisterRemoveZeroJSFunction(page);
      RegisterCreateTimeJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_FormatFromTime(value)
                    {
                        if(!Activities_IsEmpty(value))
                        {
                            var arr = value.split(':');
                            if (arr.length == 2)
                            {
                                var h = arr[0];
                                var m = arr[1];
                                return Activities_CreateTime(h,m);
                            }
                            else
                            {  
                                return(value);
                            }
                        }
                        else
                        {
                            return(value);
                        }  
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_FormatFromTime", JS);
    }

    /// <summary>
    /// Registers Activities_ParseTime, which returns 'h:mm' text for an in-range hour and minute
    /// and '0:00' otherwise; the result is a string, not a Date.
    /// </summary>
    public static void RegisterParseTimeJSFunction(Page page)
    {
      RegisterIsEmptyJSFunction(page);
      RegisterIsIntegerInRangeJSFunction(page);
      RegisterCreateTimeJSFunction(page);
      RegisterRemoveZeroJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_ParseTime(value) 
                    {
                        var input = value + ''; 
                          
                        if (!Activities_IsEmpty(input)) {
                          
                            var arr = input.split(':')
                            if (arr.length == 2) {
                            
                            var h = arr[0]
                            var m = arr[1]
                              
                            if (Activities_IsIntegerInRange(Activities_RemoveZero(h),0,23) && Activities_IsIntegerInRange(Activities_RemoveZero(m),0,59))
                                return (Activities_CreateTime(h,m))
                            }
                        }
                        return (Activities_CreateTime(0,0))
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_ParseTime", JS);
    }

    /// <summary>
    /// Registers Activities_CreateTime, which strips leading zeros from the hour and pads a
    /// one-character minute to two, so ('07','5') gives '7:05'; longer minute text such as '005' is
    /// kept as typed.
    /// </summary>
    public static void RegisterCreateTimeJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_CreateTime(h,m) 
                    {
                        h = Activities_RemoveZero(h);
                        m = m + '';
                        m = (m.length == 1)?'0' + m:m;  //add leading zero
                        return h + ':' + m;
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_CreateTime", JS);
    }

    /// <summary>
    /// Registers Activities_AddMinutes, which shifts a date by the given minutes in milliseconds;
    /// negative minutes move it back. Date.parse reads the date through its string form, which
    /// carries whole seconds only.
    /// </summary>
    public static void RegisterAddMinutesJSFunction(Page page)
    {
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_AddMinutes(date, minutes) 
                    {
                        var newDate = new Date(Date.parse(date) + minutes * 60 * 1000);
                        return newDate;
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_AddMinutes", JS);
    }

    /// <summary>
    /// Registers Activities_FormatDate, which reads an 8-character 'yyyyMMdd' string by position
    /// and returns 'd.m.yyyy' without leading zeros, so '19990407' gives '7.4.1999'. The year is
    /// copied as text and the second argument is not read.
    /// </summary>
    public static void RegisterFormatDate(Page page)
    {
      RegisterRemoveZeroJSFunction(page);
      string JS = @"
                <script type='text/javascript'>
                // <![CDATA[
                <!--
                    function Activities_FormatDate(dateString, formatString) 
                    {
                        return Activities_RemoveZero(dateString.substr(6,2)) + '.' + Activities_RemoveZero(dateString.substr(4,2)) + '.' + dateString.substr(0,4)
                    }
                // ]]>
                // -->
                </script>";
      page.RegisterClientScriptBlock("Activities_FormatDate", JS);
    }
  }
}
