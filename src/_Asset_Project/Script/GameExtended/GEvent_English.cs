/*
 * Rewraps English message text for the message window. Punctuation and control codes are first
 * rewritten so that sentence ends become %M break points, while commas and titles get %s and stay
 * with the next word. The text is then scanned one character at a time, words are measured with
 * GMessage.GetTextWidth, and a line wraps once it reaches 578. Two layouts are built side by side,
 * and the second one is used whenever a segment would overflow the page. A final pass adds page
 * marks after every third break, tidies control codes and splits image specs that cross a page.
 */
namespace UserLibrary
{
    ///*********************************************************************************
    /// Eventに拡張機能をつけた
    ///*********************************************************************************
    public partial class GEvent
    {
        // -------------------------
        // メンバ変数

        // イベコンメッセージ（会話）を英語に対応した改行コードに変換した物
        // 元の順番　言語の識別数字　プログラマー設定<英語変換の処理数字>
        // 0：会話系列
        // 1：アドベンチャー固定数字（使うな）
        // 2：出来きなかったので使わない
        private const int ENGLISH_MES_CONV_TYPE_0 = 0;
        /// <summary>
        /// Type 1 returns after the first pass, with page marks turned into line breaks.
        /// EntryMessage passes type 0, which also runs the paging pass and the cleanup.
        /// </summary>
        private const int ENGLISH_MES_CONV_TYPE_1 = 1;
        private const int ENGLISH_MES_CONV_TYPE_2 = 2;
        private const int ENGLISH_MES_CONV_TYPE_3 = 3;

        // --------------------------
        // 処理
        // -------------------
        //2007年の代物を更新して使ってみる
        private string EnglishLineFeedConverter_2(int _type, string _mes)
        {
            // 主人公名変更処理　強化を兼ねて拡張クラスへ移動
            _mes = _mes.Replace("■しゅじんこう■", 
                OriginalGameData.Instance.dataName[0]);

            // Every width in this method comes from GMessage.GetTextWidth, so line limits depend
            // on the font that measures the text.
            GMessage gmes = GMessage.Instance;

            // mojiMoji holds the current character or control code. linePrt and lineNon hold the
            // word being collected, secondLine and secondLineNon the text gathered since the last
            // %M, resultMes the finished output and mesHensun the working copy. The Non buffers
            // follow a layout without the punctuation hold.
            FastString mojiMoji = new FastString(16);
            string strMoji = string.Empty;
            FastString linePrt = new FastString(256);
            FastString lineNon = new FastString(256);
            FastString secondLine = new FastString(2048);
            FastString secondLineNon = new FastString(2048);
            FastString resultMes = new FastString(2048);
            FastString mesHensun = new FastString(2048);

            // maxLine and maxNonLine are the pixel width of the current line in each layout;
            // centerW and centerNonW are the width of the word being collected. lineCount counts
            // wraps and %r since the last page start or %c. pageLineCount adds lineCount up at
            // each %M.
            int moziI, lineI;
            int maxLine, maxNonLine, prevCenterLine;
            int centerW, centerNonW;
            int lineCount, pageLineCount, prevPageLineCount;
            int halfLineSpaceW;
            bool isCenter, isKogaki, isPageOver;

            // 初期値などの設定　文字のスペース幅
            maxLine = 0; maxNonLine = 0; prevCenterLine = 0;
            centerW = 0; centerNonW = 0;
            lineCount = 0; pageLineCount = 0; prevPageLineCount = 0;
            // Width of one space, added whenever a space or %s separates two words.
            halfLineSpaceW = (int)(gmes.GetTextWidth((" ")));

            isCenter = false; isKogaki = false;
            // 計算用の変数を初期化
            mojiMoji.Clear(); linePrt.Clear(); lineNon.Clear();
            secondLine.Clear(); secondLineNon.Clear(); resultMes.Clear();

            mesHensun.Set(_mes); // ← 置き換える文字を代入

            // 記号などのスペース数調整
            mesHensun.Replace("%S%w%c　%F", "%S%w%c%F"); mesHensun.Replace("%w%c%S　", "%w%c%S");
            // Incoming %r breaks become spaces so the text can be reflowed. %L is turned into %r
            // only after that, so it survives as a forced break.
            mesHensun.Replace("%r", " ");

            mesHensun.Replace(" %w ", " %w");
            // ", " and "Mr. " or "Ms. " become %s, so they are never a break point. Then . ! ?
            // followed by a space become %M. "... " is replaced before ". " so the three dots stay
            // together.
            mesHensun.Replace(", ", ",%s"); mesHensun.Replace("Mr. ", "Mr.%s"); mesHensun.Replace("Ms. ", "Ms.%s");
            mesHensun.Replace("... ", "...%M"); mesHensun.Replace(". ", ".%M"); mesHensun.Replace("! ", "!%M");
            mesHensun.Replace("? ", "?%M");
            // Sentence punctuation directly before %w%c also gets a %M, so the segment ends there.
            mesHensun.Replace("...%w%c", "...%M%w%c"); mesHensun.Replace(".%w%c", ".%M%w%c");
            mesHensun.Replace("!%w%c", "!%M%w%c"); mesHensun.Replace("?%w%c", "?%M%w%c");

            // A closing %M makes sure the last segment is flushed, except after %F or %w, where
            // the appended %M is removed again.
            mesHensun.Append("%M"); mesHensun.Replace("%F%M", "%F");
            mesHensun.Replace("%w%M", "%w");// 文末カットの応急処置追加

            mesHensun.Replace("  ", " "); mesHensun.Replace("%L", "%r");

            // 英語の文章を整理
            moziI = 0;
            // Characters other than % and space build up the current word. A % or a space ends the
            // word and is handled according to the character after it.
            for (; moziI < mesHensun.Length(); moziI++)
            {
                // 半角空白及び記号で、文章を分割する
                mojiMoji.Set(mesHensun.Substring(moziI, 1));
                if (mojiMoji.Equals("%") || mojiMoji.Equals(" "))
                {
                    // Width of the line before this word is added; the punctuation hold rolls back
                    // to this value.
                    prevCenterLine = maxLine;
                    strMoji = mesHensun.Substring(moziI + 1, 1);

                    // 【　%s　】＝改行はせず空白を一文字開ける
                    if (mojiMoji.Equals("%") && strMoji.Equals("s"))
                    {
                        // %s counts as one space of width and stays inside the word, so the words
                        // on either side wrap together.
                        moziI++;
                        lineI = halfLineSpaceW;
                        centerW += lineI;
                        centerNonW += lineI;

                        linePrt.Append(mojiMoji);
                        linePrt.Append(strMoji);
                        lineNon.Append(mojiMoji);
                        lineNon.Append(strMoji);
                    }
                    // 【　%j　】＝改行はせず行幅使用
                    else if (mojiMoji.Equals("%") && strMoji.Equals("j"))
                    {
                        // %j stays in the text and resets both line widths to 0 without counting a
                        // line.
                        moziI++;
                        maxLine = 0;
                        maxNonLine = 0;
                        linePrt.Append(mojiMoji);
                        linePrt.Append(strMoji);
                        lineNon.Append(mojiMoji);
                        lineNon.Append(strMoji);
                    }
                    else if (isKogaki && mojiMoji.Equals("%") && strMoji.Equals("M"))
                    {
                        // During a punctuation hold, a %M becomes a plain space inside the current
                        // word instead of a break point.
                        moziI++;
                        lineI = halfLineSpaceW;
                        centerW += lineI;
                        centerNonW += lineI;
                        linePrt.Append(" ");
                        lineNon.Append(" ");
                    }
                    else
                    {
                        // Word boundary: the separating space and the word's width are added to
                        // the line.
                        if (mojiMoji.Equals(" "))
                        {
                            maxLine += halfLineSpaceW;
                            maxNonLine += halfLineSpaceW;
                        }
                        maxLine += centerW;
                        maxNonLine += centerNonW;

                        // 【　最大行幅を制限　】
                        if (maxLine >= 578)
                        {
                            // Reaching 578 wraps before this word. A pending %R goes into
                            // secondLine, the line restarts at the word's width and %h is added
                            // again when centering. Example: 520 + space 8 + word 60 = 588, so the
                            // line wraps and restarts at 60.
                            lineCount++;
                            secondLine.Append("%R");
                            maxLine = centerW;

                            if (isCenter) { secondLine.Append("%h"); }

                            isKogaki = false;
                        }
                        if (maxNonLine >= 578)
                        {
                            // The Non layout wraps on its own width but does not count lines;
                            // lineCount follows only the primary layout.
                            secondLineNon.Append("%R");
                            maxNonLine = centerNonW;

                            if (isCenter) { secondLineNon.Append("%h"); }
                        }

                        // 特殊文字列「%」が出たらチェック処理
                        if (mojiMoji.Equals("%"))
                        {
                            // 【　%R　改行してページ送り候補にする　】
                            if (strMoji.Equals("R"))
                            {
                                // An input %R is emitted as %C and resets both widths.
                                mojiMoji.Append("C");
                                moziI++;

                                maxLine = 0;
                                maxNonLine = 0;
                                isKogaki = false;

                                if (isCenter) { mojiMoji.Append("%h"); }
                            }
                            // 【　%h　センタリング　】
                            else if (strMoji.Equals("h"))
                            {
                                // %h turns centering on. Only a later %c turns it off.
                                isCenter = true;
                                mojiMoji.Append(strMoji);
                                moziI++;
                            }
                            // 【　%M　未改行プログラム改行用　】
                            else if (strMoji.Equals("M"))
                            {
                                // %M: decides whether the lines counted so far still fit on the
                                // current page.
                                isKogaki = false;

                                mojiMoji.Clear();
                                moziI++;

                                // 前のページ分を含めて３行を超えるか
                                prevPageLineCount = pageLineCount;
                                // Overflow test. Examples with prev = pageLineCount before adding:
                                // prev 0 and lineCount 3 overflow; prev 0 and 2 do not; prev 1 and
                                // 1 do not; prev 1 and 2 overflow; prev 2 and 0 overflow.
                                pageLineCount += lineCount;
                                isPageOver = (pageLineCount >= 2) &&
                                    (prevPageLineCount != 0 || lineCount > 2) &&
                                    (prevPageLineCount != 1 || lineCount > 1);

                                if (isPageOver)
                                {
                                    // On overflow the segment goes to resultMes from the Non
                                    // layout behind a %c, which starts a new page. maxLine takes
                                    // the Non width, and pageLineCount starts from this segment's
                                    // lineCount.
                                    secondLineNon.Append(lineNon);

                                    linePrt.Clear();
                                    centerW = 0;
                                    lineNon.Clear();
                                    centerNonW = 0;

                                    if (!resultMes.Equals(string.Empty))
                                    {
                                        resultMes.Append("%c");
                                    }
                                    resultMes.Append(secondLineNon);

                                    maxLine = maxNonLine;
                                    maxNonLine = 0;
                                    pageLineCount = lineCount;
                                    lineCount = 0;

                                    if (isCenter)
                                    {
                                        mojiMoji.Append("%h");
                                    }
                                }
                                else
                                {
                                    // . , ! ? 文字を改行開始地点にするのを避ける処理
                                    if (linePrt.IndexOf(".") >= 0 ||
                                        linePrt.IndexOf(",") >= 0 ||
                                        linePrt.IndexOf("!") >= 0 ||
                                        linePrt.IndexOf("?") >= 0)
                                    {
                                        // Punctuation hold: a word containing . , ! or ? on a line
                                        // past 478 is not flushed. maxLine rolls back to its width
                                        // before the word and a space is appended, so the next
                                        // word is measured together with it. The Non layout
                                        // instead closes its text with %w%c when it already has
                                        // some.
                                        if (maxLine > 478)
                                        {
                                            isKogaki = true;
                                            maxLine = prevCenterLine;

                                            lineI = halfLineSpaceW;
                                            linePrt.Append(" ");
                                            centerW += lineI;

                                            if (!secondLineNon.Equals(string.Empty))
                                            {
                                                secondLineNon.Append(lineNon);
                                                secondLineNon.Append("%w%c");
                                            }

                                            maxNonLine = 0;
                                            lineNon.Clear();
                                            centerNonW = 0;

                                            continue;
                                        }
                                    }

                                    // The segment fits: its lines and the current word go into
                                    // resultMes followed by a space, and the Non copy is dropped.
                                    secondLine.Append(linePrt);
                                    linePrt.Clear();
                                    centerW = 0;
                                    lineNon.Clear();
                                    centerNonW = 0;

                                    resultMes.Append(secondLine);
                                    maxNonLine = 0;

                                    mojiMoji.Set(" ");
                                }

                                resultMes.Append(mojiMoji);
                                mojiMoji.Clear();

                                secondLine.Clear();
                                secondLineNon.Clear();
                            }
                            // 【　%ie %is…:f　イベント画像挿入　】
                            else if (strMoji.Equals("i"))
                            {
                                // %ie is copied as it is. %is is copied through to the first ':'
                                // that is followed by 'f', so the whole image spec passes as one
                                // unit that adds no width.
                                mojiMoji.Append(strMoji);
                                moziI++;

                                strMoji = mesHensun.Substring(moziI + 1, 1);
                                if (strMoji.Equals("e"))
                                {
                                    mojiMoji.Append(strMoji);

                                    moziI++;
                                }
                                else if (strMoji.Equals("s"))
                                {
                                    mojiMoji.Append(strMoji);
                                    while (true)
                                    {
                                        moziI++;
                                        strMoji = mesHensun.Substring(moziI + 1, 1);
                                        mojiMoji.Append(strMoji);

                                        if (strMoji.Equals(":"))
                                        {
                                            moziI++;
                                            strMoji = mesHensun.Substring(moziI + 1, 1);
                                            mojiMoji.Append(strMoji);

                                            if (strMoji.Equals("f"))
                                            {
                                                moziI++;
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                            // 【　その他の記号はそのまま処理　】
                            else
                            {
                                // Other codes are copied. %r counts a line and resets both widths;
                                // %c resets the widths, the line counts, the hold and centering.
                                mojiMoji.Append(strMoji);
                                moziI++;

                                if (strMoji.Equals("r"))
                                {
                                    maxLine = 0;
                                    maxNonLine = 0;
                                    lineCount++;
                                    isKogaki = false;
                                }
                                else if (strMoji.Equals("c"))
                                {
                                    maxLine = 0;
                                    maxNonLine = 0;
                                    isCenter = false;
                                    pageLineCount = 0;
                                    lineCount = 0;
                                    isKogaki = false;
                                }
                            }
                        }
                        // The word and the code go into both line buffers; the word's width
                        // already went into the line totals above.
                        secondLine.Append(linePrt);
                        secondLine.Append(mojiMoji);

                        secondLineNon.Append(lineNon);
                        secondLineNon.Append(mojiMoji);

                        linePrt.Clear(); centerW = 0;
                        lineNon.Clear(); centerNonW = 0;
                    }
                }
                else
                {
                    // A plain character: its measured width is added to both word widths.
                    lineI = (int)gmes.GetTextWidth(mojiMoji.ToString());

                    linePrt.Append(mojiMoji);
                    centerW += lineI;

                    lineNon.Append(mojiMoji);
                    centerNonW += lineI;
                }
            }
            // After the scan the last word is added and a final wrap check is made. The leftover
            // then goes through the same overflow test: the Non layout behind a %c if it
            // overflows, otherwise the primary layout behind a space.
            maxLine += centerW;

            if (!linePrt.Equals(" ") && maxLine >= 578 && !secondLine.Equals(string.Empty))
            {
                secondLine.Append("%r");
                lineCount++;
            }
            if (!linePrt.Equals(string.Empty))
            {
                secondLine.Append(linePrt);
            }
            if (!lineNon.Equals(string.Empty))
            {
                secondLineNon.Append(lineNon);
            }

            // 前のページ分を含めて３行を超えるか
            prevPageLineCount = pageLineCount;
            pageLineCount += lineCount;
            isPageOver = (pageLineCount >= 2) &&
                (prevPageLineCount != 0 || lineCount > 2) &&
                (prevPageLineCount != 1 || lineCount > 1);

            if (isPageOver)
            {
                if (!resultMes.Equals(string.Empty))
                {
                    resultMes.Append("%c");
                }
                if (!secondLineNon.Equals(string.Empty))
                {
                    resultMes.Append(secondLineNon);
                }
            }
            else if (!secondLine.Equals(string.Empty))
            {
                if (!resultMes.Equals(string.Empty))
                {
                    resultMes.Append(" ");
                }
                resultMes.Append(secondLine);
            }

            mesHensun.Set(resultMes);
            // A pending %R after . ! or ? becomes a page end (%w%c); any other %R becomes a line
            // break %r.
            mesHensun.Replace(". %R", ".%w%c");
            mesHensun.Replace(".%R", ".%w%c");
            mesHensun.Replace("! %R", "!%w%c");
            mesHensun.Replace("!%R", "!%w%c");
            mesHensun.Replace("? %R", "?%w%c");
            mesHensun.Replace("?%R", "?%w%c");
            mesHensun.Replace("%R", "%r");

            // Type 1 stops here: page marks become line breaks and a final %r is added.
            if (_type == ENGLISH_MES_CONV_TYPE_1)
            {
                // 文末調整
                mesHensun.Replace("%C", "%r");
                mesHensun.Append("%r");
                return mesHensun.ToString();
            }

            //  1行で分割されてしまう行の調整
            mesHensun.Append("%C");

            // ３行ごとにページ送りを入れる
            int segmentStart = 0;
            // Paging pass: walks the %r and %C breaks from segmentStart and counts them. At the
            // third one it inserts %C, unless an existing %C or %c comes earlier in the segment,
            // in which case counting restarts just past that mark.
            int searchPos = 0;
            int breakPos = 0;
            int lineBreakPos = 0;
            int pageMarkPos = 0;
            int nextPageMarkPos = -1;
            int nextPageEndPos = -1;
            int lineCounter = 0;
            string headStr = string.Empty;
            string bodyStr = string.Empty;
            string tailStr = string.Empty;

            // Any exception in the paging loop is caught and discarded, and the cleanup below runs
            // on whatever mesHensun holds.
            try
            {
                for (moziI = 0; moziI < mesHensun.Length(); moziI++)
                {
                    if (searchPos >= mesHensun.Length())
                    {
                        break;
                    }

                    lineBreakPos = mesHensun.IndexOf("%r", searchPos);
                    pageMarkPos = mesHensun.IndexOf("%C", searchPos);
                    // A position past the end of the text is treated as not found.
                    if (lineBreakPos > mesHensun.Length())
                    {
                        lineBreakPos = -1;
                    }
                    if (pageMarkPos > mesHensun.Length())
                    {
                        pageMarkPos = -1;
                    }

                    if (lineBreakPos >= 0 || pageMarkPos >= 0)
                    {
                        // breakPos is the nearer of the two marks. When neither exists, it keeps
                        // its value from the last step.
                        if (lineBreakPos < 0)
                        {
                            breakPos = pageMarkPos;
                        }
                        else if (pageMarkPos < 0)
                        {
                            breakPos = lineBreakPos;
                        }
                        else
                        {
                            breakPos = UnityEngine.Mathf.Min(lineBreakPos, pageMarkPos);
                        }
                    }

                    lineCounter++;
                    if (lineCounter >= 3)
                    {
                        lineCounter = 0;

                        nextPageMarkPos = mesHensun.IndexOf("%C", segmentStart);
                        nextPageEndPos = mesHensun.IndexOf("%c", segmentStart);
                        if (nextPageMarkPos > mesHensun.Length())
                        {
                            nextPageMarkPos = -1;
                        }
                        if (nextPageEndPos > mesHensun.Length())
                        {
                            nextPageEndPos = -1;
                        }

                        // ３行以内にページ送りがあればそこから数え直す
                        if (nextPageMarkPos >= 0 && nextPageMarkPos < breakPos && breakPos == lineBreakPos)
                        {
                            // The + 2 skips the two-character mark before counting restarts.
                            segmentStart = nextPageMarkPos + 2;
                            searchPos = segmentStart;
                            continue;
                        }
                        if (nextPageEndPos >= 0 && nextPageEndPos < breakPos && breakPos == lineBreakPos)
                        {
                            segmentStart = nextPageEndPos + 2;
                            searchPos = segmentStart;
                            continue;
                        }

                        // ３行目の後にページ送りを入れる
                        headStr = mesHensun.Substring(0, segmentStart);
                        // Rebuilds the text as head + body + %C + the rest, so the new mark sits
                        // directly before the third break. Counting then resumes just after the
                        // inserted mark.
                        bodyStr = mesHensun.Substring(segmentStart, breakPos - segmentStart);
                        tailStr = mesHensun.Substring(breakPos, mesHensun.Length() - breakPos);
                        mesHensun.Set(headStr);
                        mesHensun.Append(bodyStr);
                        mesHensun.Append("%C");
                        mesHensun.Append(tailStr);

                        segmentStart = breakPos + 2;
                        searchPos = segmentStart;

                        // Once no breaks are left, the loop stops after this insertion.
                        if (lineBreakPos < 0 && pageMarkPos < 0)
                        {
                            break;
                        }
                    }
                    else
                    {
                        // Not yet the third break: the search continues just after this one.
                        searchPos = breakPos + 2;
                    }
                }
            }
            catch
            {
            }

            // 記号と改行コードの整理
            mesHensun.Replace(".%s", ". ");
            // %s markers become real spaces and doubled spaces after punctuation are collapsed. %%
            // becomes a single %.
            mesHensun.Replace(",%s", ", ");
            mesHensun.Replace("!%s", "! ");
            mesHensun.Replace("?%s", "? ");
            mesHensun.Replace("...%s", "... ");
            mesHensun.Replace("%s", " ");
            mesHensun.Replace("%j", " ");
            mesHensun.Replace(".  ", ". ");
            mesHensun.Replace(",  ", ", ");
            mesHensun.Replace("!  ", "! ");
            mesHensun.Replace("?  ", "? ");
            mesHensun.Replace("...  ", "... ");
            mesHensun.Replace("%%", "%");
            mesHensun.Replace("%F%C", "%F");
            mesHensun.Replace("%FC", "%F");
            // Both page codes become %w%c. The replacements that follow fold repeated %w, %c, %r
            // and %F combinations into one.
            mesHensun.Replace("%c", "%w%c");
            mesHensun.Replace("%C", "%w%c");
            mesHensun.Replace("%w%c%w%c", "%w%c");
            mesHensun.Replace("%w%w%c", "%w%c");
            mesHensun.Replace("%w%F%w%c", "%w%F");
            mesHensun.Replace("%w%c%w%F", "%w%F");
            mesHensun.Replace("%w%c%F", "%w%F");
            mesHensun.Replace("%w%w", "%w");
            mesHensun.Replace("%w%c%w%c", "%w%c");
            mesHensun.Replace("%w%r%w%c", "%w%c");
            mesHensun.Replace("%w%w", "%w");
            mesHensun.Replace("%w%c%w", "%w%c");
            // Spaces right after a line or page break are dropped.
            mesHensun.Replace("%r ", "%r");
            mesHensun.Replace("%c ", "%c");
            mesHensun.Replace("%c%r", "%c");

            // 文末調整
            int mesLength = mesHensun.Length();
            // For texts longer than 2, one trailing %c and then one trailing %w are trimmed.
            if (mesLength > 2)
            {
                if (mesHensun.EndsWith("%c"))
                {
                    mesHensun.Set(mesHensun.Substring(0, mesHensun.Length() - 2));
                }
                if (mesHensun.EndsWith("%w"))
                {
                    mesHensun.Set(mesHensun.Substring(0, mesHensun.Length() - 2));
                }
            }
            mesLength = mesHensun.Length();
            // A text longer than 4 that ends in a bare %F gets %w%F in its place.
            if (mesLength > 4 && mesHensun.EndsWith("%F") && !mesHensun.EndsWith("%w%F"))
            {
                mesHensun.Append("%w%F");
                mesHensun.Replace("%F%w%F", "%w%F");
            }

            // %N is removed along with a following %w, %w%c, space-%w or %h%w.
            mesHensun.Replace("%N%w%c", string.Empty);
            mesHensun.Replace("%N%w", string.Empty);
            mesHensun.Replace("%N %w", string.Empty);
            mesHensun.Replace("%N%h%w", string.Empty);
            // Puts back the % that "isc:" lacks after a page end.
            mesHensun.Replace("%cisc:", "%c%isc:");

            // ページをまたぐ画像指定を分割する
            int imgStartPos = mesHensun.IndexOf("%is");
            int imgPageEndPos = -1;
            int imgFramePos = -1;
            int imgEndPos;
            int insertPos = 0;
            // For each %is image spec: if a %c or %F comes before its %ie, the spec is copied to
            // just after that break and a %ie is inserted on the earlier page.
            while (imgStartPos != -1)
            {
                imgPageEndPos = mesHensun.IndexOf("%c", imgStartPos);
                imgFramePos = mesHensun.IndexOf("%F", imgStartPos);
                imgEndPos = mesHensun.IndexOf("%ie", imgStartPos);

                if (imgPageEndPos == -1 && imgFramePos == -1)
                {
                    break;
                }
                if (imgEndPos == -1)
                {
                    break;
                }

                if ((imgPageEndPos != -1 && imgPageEndPos < imgEndPos) || (imgFramePos != -1 && imgFramePos < imgEndPos))
                {
                    // 画像指定を取り出す
                    linePrt.Clear();
                    // Copies the spec up to and including its first 'f'.
                    moziI = 0;
                    while (true)
                    {
                        strMoji = mesHensun.Substring(imgStartPos + moziI, 1);
                        linePrt.Append(strMoji);
                        if (strMoji.Equals("f"))
                        {
                            break;
                        }
                        moziI++;
                    }

                    // Uses whichever break exists. When %c and %F lie within 2 characters of each
                    // other the later one is used, otherwise the earlier.
                    if (imgPageEndPos == -1)
                    {
                        insertPos = imgFramePos;
                    }
                    else if (imgFramePos == -1)
                    {
                        insertPos = imgPageEndPos;
                    }
                    else if (UnityEngine.Mathf.Abs(imgPageEndPos - imgFramePos) <= 2)
                    {
                        insertPos = UnityEngine.Mathf.Max(imgPageEndPos, imgFramePos);
                    }
                    else
                    {
                        insertPos = UnityEngine.Mathf.Min(imgPageEndPos, imgFramePos);
                    }

                    // 次のページの頭に画像指定を入れ直す
                    headStr = mesHensun.Substring(0, insertPos + 2);
                    tailStr = mesHensun.Substring(insertPos + 2, mesHensun.Length() - (insertPos + 2));
                    mesHensun.Set(headStr);
                    mesHensun.Append(linePrt);
                    mesHensun.Append(tailStr);

                    // The closing %ie goes in front of the first % code after the last space or .
                    // ! ? before the break.
                    int spacePos = mesHensun.LastIndexOf(" ", insertPos);
                    int dotsPos = mesHensun.LastIndexOf("...", insertPos);
                    int periodPos = mesHensun.LastIndexOf(".", insertPos);
                    int exclamPos = mesHensun.LastIndexOf("!", insertPos);
                    int questionPos = mesHensun.LastIndexOf("?", insertPos);

                    insertPos = UnityEngine.Mathf.Max(new int[]{ spacePos, dotsPos, periodPos, exclamPos, questionPos });

                    // 前のページの区切りに画像終了を入れる
                    if (insertPos != -1)
                    {
                        insertPos = mesHensun.IndexOf("%", insertPos);
                        if (insertPos != -1)
                        {
                            headStr = mesHensun.Substring(0, insertPos);
                            tailStr = mesHensun.Substring(insertPos, mesHensun.Length() - insertPos);

                            mesHensun.Set(headStr);
                            mesHensun.Append("%ie");
                            mesHensun.Append(tailStr);
                        }
                    }

                    // Moves on: the first search finds a %is at or after insertPos, and the second
                    // one starts just past it.
                    imgStartPos = mesHensun.IndexOf("%is", insertPos);
                    imgStartPos = mesHensun.IndexOf("%is", imgStartPos + 1);
                }
                else
                {
                    // A spec that closes on its own page is left as it is.
                    imgStartPos = mesHensun.IndexOf("%is", imgStartPos + 1);
                }
            }
            return mesHensun.ToString();
        }
    }
}
