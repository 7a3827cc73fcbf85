/*
 * Scores how well a prospect CfgSignature matches a template one by building a bit-flag
 * ExeScoreValue in the constructor. The executable names are compared first, ignoring case. Only
 * if they match and the template names a window class or caption does ScoreQualifiers check those
 * against the prospect. Any qualifier the template names but the prospect fails turns the whole
 * score back to NoMatch, and a template with no qualifiers scores ExeMatch on the name alone.
 */
using System;

namespace _tortaNor
{
    class ExeScore
    {
        /// <summary>
        /// Single-bit values rise with the strength of the match, so a signature that passed more
        /// or stronger checks gets a larger number and scores can be ranked with &gt;.
        /// ExeAndTransportMatch is the union of TransportIDMatch and ExeMatch (4|8=12).
        /// </summary>
        [Flags]
        public enum ExeScoreValue
        {
            NoMatch = 0,
            KMJWildcardMatch = 1,
            WildcardMatch = 2,
            TransportIDMatch = 4,
            ExeMatch = 8,
            ExeAndTransportMatch = 12,
            OneQualiferMatch = 16,
            ExePlusOneQualiferMatch = 28,
            SecondQualiferMatch = 32,
            ThirdQualiferMatch = 64
        }
        
        #region private variables

        private ExeScoreValue score;
        
        #endregion

        #region ctors

        public ExeScore(CfgSignature template, CfgSignature prospect)
        {
            this.Score = ExeScoreValue.NoMatch;

            // Compare executable names
            if (String.Compare(prospect.ExecutableName, template.ExecutableName, true) == 0)
            {
                // Set when the comparison above, which ignores case, finds the names equal, e.g.
                // App.exe and APP.EXE.
                score |= ExeScoreValue.ExeMatch;
            }

            // Executable names match - now compare qualifiers
            if (IsSet(Score, ExeScoreValue.ExeMatch))
            {
                // A template with an empty class name and an empty caption skips this block and
                // keeps a bare ExeMatch of 8, whatever the prospect's window details are.
                if (SpecifiesQualifiers(template))
                {
                    ExeScoreValue newScore = ScoreQualifiers(this.Score, template, prospect);
                    // The qualifier score counts only if it added a bit to ExeMatch. Trace: a
                    // matching class name gives 8|16=24, which is kept; a matching class name and
                    // caption give 24|32=56. A failed qualifier returns 0, and 0 > 8 is false, so
                    // the score becomes NoMatch. A caption with an unhandled search mode leaves 8,
                    // which is not greater, so it also becomes NoMatch unless the class name
                    // matched.
                    if (newScore > this.score)
                    {
                        this.Score = newScore;
                    }
                    else
                    {
                        // no match
                        this.Score = ExeScoreValue.NoMatch;
                    }
                }
            }            
        }

        #endregion

        #region helpers

        /// <summary>
        /// True when score shares any bit with scoreMask, not only when all the mask bits are set.
        /// </summary>
        private bool IsSet(ExeScoreValue score, ExeScoreValue scoreMask)
        {
            if ((score & scoreMask) == ExeScoreValue.NoMatch)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Determine if the signature specifies additional matching qualifiers
        /// </summary>
        private bool SpecifiesQualifiers(CfgSignature sig)
        {
            return (sig.WindowClassName.Length != 0 || sig.WindowCaption.Length != 0);
        }


        /// <summary>
        /// Will change score to no match if match is not possible.
        /// </summary>
        ExeScoreValue ScoreQualifiers(ExeScoreValue score, CfgSignature template, CfgSignature prospect)
        {
            // Qualifier 1: Window Class Name
            if (template.WindowClassName.Length != 0 )
            {
                // Case-insensitive. A mismatch ends scoring at once with NoMatch, so the caption
                // is never looked at.
                if (String.Compare(prospect.WindowClassName, template.WindowClassName, true) == 0)
                {
                    score |= ExeScoreValue.OneQualiferMatch;
                }
                else
                {
                    // NO MATCH!
                    return ExeScoreValue.NoMatch;
                }
            }
            
            // Qualifier 2: Window caption
            if (template.WindowCaption.Length != 0)
            {
                // The caption bit is OneQualiferMatch if the class name did not already take it,
                // otherwise SecondQualiferMatch. One matching qualifier therefore always yields
                // 16, and two yield 16|32. Only PerfectMatch ignores case; Contains, StartsWith
                // and EndsWith as called here are case-sensitive.
                switch(template.WindowCaptionSearch)
                {
                    case WindowCaptionSearch.PerfectMatch:
                        if (String.Compare(prospect.WindowCaption, template.WindowCaption, true) == 0)
                        {
                            if (IsSet(score, ExeScoreValue.OneQualiferMatch))
                            {
                                // there is already a match - short circuit
                                score |= ExeScoreValue.SecondQualiferMatch;
                            }
                            else
                            {
                                score |= ExeScoreValue.OneQualiferMatch;
                            }
                        }
                        else
                        {
                            // A caption mismatch clears every bit, including ExeMatch, so the
                            // caller receives 0; the other three modes do the same.
                            score = ExeScoreValue.NoMatch;
                        }
                        break;
                    case WindowCaptionSearch.Anywhere:
                        if (prospect.WindowCaption.Contains(template.WindowCaption))
                        {
                            if (IsSet(score, ExeScoreValue.OneQualiferMatch))
                            {
                                // there is already a match - short circuit
                                score |= ExeScoreValue.SecondQualiferMatch;
                            }
                            else
                            {
                                score |= ExeScoreValue.OneQualiferMatch;
                            }
                        }
                        else
                        { 
                            score = ExeScoreValue.NoMatch;
                        }
                        break;
                    case WindowCaptionSearch.StartsWith:
                        if (prospect.WindowCaption.StartsWith(template.WindowCaption))
                        {
                            if (IsSet(score, ExeScoreValue.OneQualiferMatch))
                            {
                                // there is already a match - short circuit
                                score |= ExeScoreValue.SecondQualiferMatch;
                            }
                            else
                            {
                                score |= ExeScoreValue.OneQualiferMatch;
                            }
                        }
                        else
                        {
                            score = ExeScoreValue.NoMatch;
                        }
                        break;
                    case WindowCaptionSearch.EndsWith:
                        if (prospect.WindowCaption.EndsWith(template.WindowCaption))
                        {
                            if (IsSet(score, ExeScoreValue.OneQualiferMatch))
                            {
                                // there is already a match - short circuit
                                score |= ExeScoreValue.SecondQualiferMatch;
                            }
                            else
                            {
                                score |= ExeScoreValue.OneQualiferMatch;
                            }
                        }
                        else
                        {
                            score = ExeScoreValue.NoMatch;
                        }
                        break;
                    // An unrecognized search mode adds nothing and returns score as it came in.
                    default:
                        break;
                }
            }
            return score;
        }

        #endregion

        #region properties

        /// <summary>
        /// The public setter lets callers overwrite the computed score.
        /// </summary>
        public ExeScoreValue Score
        {
            get { return score; }
            set { score = value; }
        }

        #endregion
    }
}
