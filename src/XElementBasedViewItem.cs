/*
 * Gives view items an abstract Parse plus helpers that read named child elements of an XML
 * fragment. ParseString is the base, and the int, K-factor and Uri helpers all read through it.
 * Missing data gives null, 0 or a null Uri, but malformed data throws.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using AgiliTrain.PhoneyTools;


namespace QuanoVia
{
    // Yet another interesting base class for my view-item hierarchy.
    // THIS one contains helpers to turning an XElement-based XML fragment
    // into view-model data, all nice and easy to call for the derivative classes.

    public abstract class XElementBasedViewItem : ObservableObject
    {
        public abstract void Parse(XElement data);

        protected string ParseString(XElement data, string name)
        {
            if (data == null)
            {
                // A null fragment is treated like a missing element, so every helper handles a
                // null element the same way.
                return null;
            }

            // Only direct children are searched, and the first one with that name is used.
            var element = data.Element(name);

            if (element != null)
            {
                return element.Value;
            }

            return null;
        }

        protected int ParseInt(XElement data, string name)
        {
            var text = ParseString(data, name);

            if (!string.IsNullOrEmpty(text))
            {
                // Parsed with the current culture and no fallback; non-numeric text throws instead
                // of giving 0.
                return int.Parse(text);
            }

            return 0;
        }

        protected double ParseKFactor(XElement data, string name)
        {
            string text;

            // Only exact text matches count, so " 2" or "2.0" fails like an absent element and
            // reaches the throw below.
            if ((text = ParseString(data, name)) != null)
            {
                switch (text)
                {
                    case "1":
                        return 1;
                    case "1.5":
                        return 1.5;
                    case "2":
                        return 2;
                    case "2.5":
                        return 2.5;
                    case "3":
                        return 3;
                }
            }

            throw new InvalidOperationException("Unknown K factor value!");
        }

        protected Uri ParseUri(XElement data, string name)
        {
            var val = ParseString(data, name);

            if (string.IsNullOrEmpty(val))
            {
                return null;
            }

            // Only absolute addresses are accepted; relative text makes the Uri constructor throw.
            return new Uri(val, UriKind.Absolute);
        }
    }
}
