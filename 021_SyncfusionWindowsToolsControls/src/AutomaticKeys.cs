/*
 * Produces a sequence of keytip strings kept on one shared static stack. Next works out the
 * following key from the entry on top and pushes it, and Pop removes the top entry. The sequence
 * runs 1 to 9, then 09 down to 01, then 0A upward by character code.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;
using System.Windows.Threading;
using System.Xml.Serialization;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;

namespace Syncfusion.Windows.Tools.Controls
{
    /// <summary>
    /// Represents the automation keys
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class AutomaticKeys
    {
        /// <summary>
        /// Stack of the keytips handed out so far.
        /// </summary>
        internal static Stack<string> m_keys = new Stack<string>();

        /// <summary>
        /// Method used to get the next keytip in a sequence.
        /// </summary>
        /// <returns>Keytip as a string.</returns>
        internal static string Next()
        {
            // An empty stack starts the sequence. Otherwise the new key depends only on the
            // current top, which stays in place beneath the new entry.
            if (m_keys.Count > 0)
            {
                string key = m_keys.Peek();
                if (key.Length == 1)
                {
                    int currentKey = 0;
                    bool isNumber = int.TryParse(key, out currentKey);
                    if (isNumber)
                    {
                        // Single digits count up, e.g. a top of "4" pushes "5". After "9" the
                        // sequence switches to the two-character form "09".
                        if (currentKey < 9)
                        {
                            m_keys.Push((++currentKey).ToString());
                            return m_keys.Peek();
                        }
                        else if (currentKey == 9)
                        {
                            m_keys.Push("09");
                            return m_keys.Peek();
                        }
                    }
                }
                else
                {
                    char chrSecondKey = key.ToCharArray()[1];
                    // The leading character is not checked, and only the second one decides the
                    // step. Second digits 2 to 9 count down, so "09" pushes "08" and "02" pushes
                    // "01", after which "0A" follows.
                    if (Char.IsNumber(chrSecondKey) && int.Parse(chrSecondKey.ToString()) <= 9 && int.Parse(chrSecondKey.ToString()) > 1)
                    {
                        int secondKeyInt = int.Parse(chrSecondKey.ToString());
                        m_keys.Push("0" + (--secondKeyInt));
                        return m_keys.Peek();
                    }
                    else if (Char.IsNumber(chrSecondKey) && int.Parse(chrSecondKey.ToString()) == 1)
                    {
                        m_keys.Push("0A");
                        return m_keys.Peek();
                    }
                    else if (chrSecondKey >= 'A' && chrSecondKey <= '[')
                    {
                        // The character is incremented and appended to "0" as text, e.g. "0A"
                        // pushes "0B".
                        m_keys.Push("0" + (++chrSecondKey));
                        return m_keys.Peek();
                    }
                }
            }
            else
            {
                //Initialize to highest key
                m_keys.Push("1");
                return m_keys.Peek();
            }
            // Reached when the top fits none of the cases, such as a non-digit single character.
            // Nothing is pushed then.
            return string.Empty;
        }

        /// <summary>
        /// Method used to pop a key from the current key console.
        /// </summary>
        internal static void Pop()
        {
            // Popping an empty stack does nothing. After a Pop, Next recomputes from the new top,
            // so stack 1,2 popped back to 1 yields "2" again.
            if (m_keys.Count > 0)
            {
                m_keys.Pop();
            }
        }

    }
}
