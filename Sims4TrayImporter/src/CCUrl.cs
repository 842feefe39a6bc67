/*
 * Represents one web address with the roles it plays and whether it is marked broken, and converts
 * between that object and a compact text form. ParseUrl reads leading marker characters or a
 * bracketed list of role names before the address; ToString writes the same markers back, so a
 * parsed value can be stored as text and read again with the same roles and state.
 */
using System;

namespace Sims4TrayImporter
{
    class CCUrl
    {
        /// <summary>
        /// The string form hands the text to the Uri constructor, which throws for text that is not
        /// an absolute URI; ParseUrl relies on catching that.
        /// </summary>
        public CCUrl(string url, CCUrlRoles roles = CCUrlRoles.None, CCUrlState state = CCUrlState.Valid)
        {
            Url = new Uri(url);
            Roles = roles;
            State = state;
        }
        public CCUrl(Uri url, CCUrlRoles roles = CCUrlRoles.None, CCUrlState state = CCUrlState.Valid)
        {
            Url = url;
            Roles = roles;
            State = state;
        }
        public CCUrl()
        {
        }
        public Uri Url { get; set; }
        public CCUrlRoles Roles { get; set; }
        public CCUrlState State { get; set; }

        /// <summary>
        /// Returns null for null, blank or marker-only input and when the remaining text cannot
        /// become a Uri, since every exception is swallowed. Marker roles are combined with
        /// defaultroles, and any broken marker overrides defaultState.
        /// </summary>
        public static CCUrl ParseUrl(string url, CCUrlRoles defaultroles = CCUrlRoles.None, CCUrlState defaultState = CCUrlState.Valid)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                try
                {
                    var roles = defaultroles;
                    var state = defaultState;
                    // Each pass inspects the first character: a single-character marker updates
                    // roles or state and is then removed, a bracket block is removed whole, and
                    // any other character ends the prefix. Example: "*~" before an address gives
                    // Home and Alt.
                    while (true)
                    {
                        if (url[0] == '*')
                        {
                            roles |= CCUrlRoles.Home;
                        }
                        else if (url[0] == '~')
                        {
                            roles |= CCUrlRoles.Alt;
                        }
                        else if (url[0] == '$')
                        {
                            roles |= CCUrlRoles.Set;
                        }
                        else if (url[0] == '>')
                        {
                            roles |= CCUrlRoles.Download;
                        }
                        else if (url[0] == '}')
                        {
                            roles |= CCUrlRoles.Social;
                        }
                        else if (url[0] == '!')
                        {
                            state = CCUrlState.Broken;
                        }
                        else if (url[0] == '[')
                        {
                            // Names inside the brackets are comma-separated, trimmed and matched
                            // case-insensitively; unrecognised names are ignored. For "[home,
                            // broken]" the roles gain Home and the state becomes Broken.
                            var i = url.IndexOf(']', 1);
                            if (i != -1)
                            {
                                var parms = url.Substring(1, i - 1).Split(new[] { ',' });
                                foreach (var p in parms)
                                {
                                    switch (p.Trim().ToUpperInvariant())
                                    {
                                        case "HOME":
                                            roles |= CCUrlRoles.Home;
                                            break;
                                        case "SET":
                                        case "COLLECTION":
                                            roles |= CCUrlRoles.Set;
                                            break;
                                        case "ALT":
                                            roles |= CCUrlRoles.Alt;
                                            break;
                                        case "DOWNLOAD":
                                            roles |= CCUrlRoles.Download;
                                            break;
                                        case "SOCIAL":
                                            roles |= CCUrlRoles.Social;
                                            break;
                                        case "BROKEN":
                                            state = CCUrlState.Broken;
                                            break;
                                    }
                                }
                                // Skips past the closing bracket and restarts the loop without the
                                // one-character removal below, which would otherwise eat the first
                                // character of the address or next marker.
                                url = url.Substring(i + 1);
                                if (url.Length == 0)
                                {
                                    break;
                                }
                                continue;
                            }
                        }
                        else
                        {
                            break;
                        }
                        if (url.Length == 0)
                        {
                            break;
                        }
                        url = url.Substring(1);
                    }
                    if (url.Length > 0)
                    {
                        return new CCUrl(url, roles, state);
                    }
                }
                catch { }
            }
            return null;
        }

        /// <summary>
        /// An address with no roles and a valid state is written bare; otherwise markers are
        /// prepended in the fixed order !, ~, *, $, }, &gt;, which ParseUrl accepts in any order. A
        /// null Url gives an empty string.
        /// </summary>
        public override string ToString()
        {
            if (Url == null)
            {
                return "";
            }
            else if (Roles == CCUrlRoles.None && State == CCUrlState.Valid)
            {
                return Url.ToString();
            }
            string s = "";
            if (State == CCUrlState.Broken)
            {
                s += "!";
            }
            if ((Roles & CCUrlRoles.Alt) == CCUrlRoles.Alt)
            {
                s += "~";
            }
            if ((Roles & CCUrlRoles.Home) == CCUrlRoles.Home)
            {
                s += "*";
            }
            if ((Roles & CCUrlRoles.Set) == CCUrlRoles.Set)
            {
                s += "$";
            }
            if ((Roles & CCUrlRoles.Social) == CCUrlRoles.Social)
            {
                s += "}";
            }
            if ((Roles & CCUrlRoles.Download) == CCUrlRoles.Download)
            {
                s += ">";
            }
            return s + Url.ToString();
        }
    }
}
