/*
 * Builds the unsubscribe and open-tracking URLs, gives thread-safe access to grid and list
 * contents, runs actions on the correct UI thread, and turns HTML into plain text. In each URL the
 * query Id is the Base64 form, made by Encode, of semicolon-joined fields followed by the
 * configured UserID. The list and grid readers check InvokeRequired and, when called from a worker
 * thread, call themselves again on the control's thread, where the check is false and the value is
 * read directly. The URL builders read TrackingDomain, TrackingDomainHTTPS and UserID from
 * application settings on every call, so a changed setting applies to the next link built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Telerik.WinControls.UI;
using System.Windows.Forms;

namespace SuperEmailSender
{
    /// <summary>
    /// Has no fields; every method works only from its arguments and the application settings.
    /// </summary>
    public class HelperMethods
    {
        public string GetUnsubscribeLink(int contactId, string contactEmail, int segmentId, int campaignId)
        {
         
            // A setting of only spaces counts as empty and falls back to the built-in domain, but
            // a non-empty setting is used exactly as stored, surrounding spaces included.
            var trackingDomain = Properties.Settings.Default.TrackingDomain.Trim().Length == 0 ? "tracking.example" : Properties.Settings.Default.TrackingDomain;


            var encodedContactID = Encode($"{contactId};{contactEmail};{segmentId};{campaignId};{Properties.Settings.Default.UserID}");

            string urlType = "https://";
            // HTTPS is the default; plain http is used only when the setting is switched off.
            if (!Properties.Settings.Default.TrackingDomainHTTPS)
                urlType = "http://";

            return $"{urlType}{trackingDomain}/segment/UnsubscribeContact?Id={encodedContactID}";
        }

        /// <summary>
        /// Returns an HTML img tag whose src hits the EmailOpen endpoint, so loading the image
        /// reports the open. It uses the same domain and scheme rules as the unsubscribe link.
        /// </summary>
        public  string GenerateOpenTrackingImageCode(string deliveryServiceAddress, int deliveryServiceId, int deliveryServiceType, int contactId, string contactEmail, int segmentId, int campaignId, string subjectLine, int templateId)
        {
          

            var trackingDomain = Properties.Settings.Default.TrackingDomain.Trim().Length == 0 ? "tracking.example" : Properties.Settings.Default.TrackingDomain;


            // Packs nine values plus UserID in this order, separated by semicolons, before Base64.
            var encodedData = Encode($"{deliveryServiceAddress};{deliveryServiceId};{deliveryServiceType};{contactId};{contactEmail};{segmentId};{campaignId};{subjectLine};{templateId};{Properties.Settings.Default.UserID}");

            string urlType = "https://";
            if (!Properties.Settings.Default.TrackingDomainHTTPS)
                urlType = "http://";

            var emailOpenUrl = $"{urlType}{trackingDomain}/api/Track/EmailOpen?Id={encodedData}";

            // Zero width and height with an empty alt keep the pixel out of the visible layout.
            return $"<img width=\"0\" height=\"0\" alt=\"\" style=\"display: flex\" src=\"{emailOpenUrl}\">";
        }

        /// <summary>
        /// Inverse of Encode: Base64 text back to the UTF-8 string. Convert.FromBase64String throws
        /// FormatException on input that is not valid Base64.
        /// </summary>
        public string Decode(string encodedData)
        {
            byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
            return System.Text.Encoding.UTF8.GetString(encodedDataAsBytes);
        }

        /// <summary>
        /// UTF-8 bytes first, so non-ASCII characters in emails or subject lines survive a round
        /// trip through Decode.
        /// </summary>
        public string Encode(string s)
        {
            var bytes = System.Text.Encoding.UTF8.GetBytes(s);
            return System.Convert.ToBase64String(bytes);
        }


        public string ExtractEmails(string textToScrape)
        {
            // Local part of letters, digits, dot, underscore or hyphen, then an @, one or more
            // label-plus-dot groups, and a final label; at least one dot must follow the @.
            var regex = new Regex(@"[a-zA-Z0-9._-]+@([a-zA-Z0-9_-]+\.)+[a-zA-Z0-9_-]+", RegexOptions.IgnoreCase);

            Match m;
            List<string> emails = new List<string>();
            m = regex.Match(textToScrape);
            while (m.Success)
            {
                // Add only if not already collected
                if (!emails.Contains(m.Value))
                    emails.Add(m.Value);
                m = m.NextMatch();
            }

            return  emails.Count>0? emails[0]:string.Empty;
        }



        /// <summary>
        /// Called from a worker thread, it re-enters itself through the grid's Invoke, so
        /// SelectedRows is always read on the grid's UI thread.
        /// </summary>
        public GridViewSelectedRowsCollection GetSelectedRadGridRows(RadGridView radGrid)
        {
            if (radGrid.InvokeRequired)
                return (GridViewSelectedRowsCollection)radGrid.Invoke(new Func<RadGridView, GridViewSelectedRowsCollection>(GetSelectedRadGridRows), radGrid);
            else
                return radGrid.SelectedRows;
        }



        /// <summary>
        /// Delegate type used so GetListViewItems can marshal itself through Control.Invoke.
        /// </summary>
        delegate System.Windows.Forms.ListView.ListViewItemCollection GetItems(ListView listView);

        /// <summary>
        /// Returns a detached copy of the items rather than the control's own collection, so a
        /// caller can iterate it on another thread.
        /// </summary>
        public System.Windows.Forms.ListView.ListViewItemCollection GetListViewItems(ListView listView)
        {
           

            // The copy belongs to a new, unshown ListView, because WinForms does not allow one
            // ListViewItem in two lists; each item is therefore cloned before it is added.
            System.Windows.Forms.ListView.ListViewItemCollection itemsClone = new System.Windows.Forms.ListView.ListViewItemCollection(new ListView());
            if (!listView.InvokeRequired)
            {                
                foreach (ListViewItem item in listView.Items)
                    itemsClone.Add((ListViewItem)item.Clone());

                return itemsClone;
            }
            else
                return (System.Windows.Forms.ListView.ListViewItemCollection)listView.Invoke(new GetItems(GetListViewItems), listView);
        }

        /// <summary>
        /// Off the UI thread this marshals to GetListViewItems and so returns cloned items; on the
        /// UI thread it returns the control's own live Items collection.
        /// </summary>
        public System.Windows.Forms.ListView.ListViewItemCollection GetListViewItems1(ListView rdlist)
        {
            if (rdlist.InvokeRequired)
                return (System.Windows.Forms.ListView.ListViewItemCollection)rdlist.Invoke(new Func<ListView, System.Windows.Forms.ListView.ListViewItemCollection>(GetListViewItems), rdlist);
            else
                return rdlist.Items;
        }



        /// <summary>
        /// ToList makes a new List, so later additions or removals in the control do not change
        /// what the caller holds, though the item objects themselves are shared.
        /// </summary>
        public List<ListViewDataItem> GetRadListViewItems(RadListView rdlist)
        {
            if (rdlist.InvokeRequired)
                return (List<ListViewDataItem>)rdlist.Invoke(new Func<RadListView, List<ListViewDataItem>>(GetRadListViewItems), rdlist);
            else
                return rdlist.Items.ToList();
        }



        /// <summary>
        /// Runs action on the thread that owns control, or on parentControl's thread when control
        /// cannot be asked. The action is wrapped so the catch block can tell a failure before the
        /// action started from one thrown inside it.
        /// </summary>
        public  void InvokeIfRequired(dynamic control, MethodInvoker action, Control parentControl=null)
        {
            // The fallback below is for a control that cannot be asked or invoked; once the action
            // has started, its own exception goes to the caller and it is not run a second time.
            var started = false;
            var given = action;
            action = () => { started = true; given(); };
            try
            {

               
                // Checked by reflection because control is dynamic and may be any object; a null
                // control makes GetType throw, and HasInvokeRequired then returns true.
                if (HasInvokeRequired(control) == true)
                {
                    // Mono answers InvokeRequired false for a control that has no handle yet, and
                    // the action would then make the handle on the worker; .NET answers for the
                    // nearest parent that has one, so that parent is asked.
                    Control owner = control as Control;
                    while (owner != null && !owner.IsHandleCreated && owner.Parent != null) owner = owner.Parent;
                    // The walk stops at the first ancestor that has a handle, or at the top-level
                    // parent; if that control needs no invoke, the action runs inline.
                    if (owner != null && owner.InvokeRequired)
                    {
                        owner.Invoke(action);
                    }
                    else if (owner == null && control.InvokeRequired)
                    {
                        // Reached only for an object that exposes InvokeRequired but is not a
                        // Control; with a null control the dynamic access throws and the fallback
                        // runs.
                        control.Invoke(action);
                    }
                    else
                    {                        
                        action();
                    }
                }
                else
                {                   
                    if (parentControl != null && parentControl.InvokeRequired)
                    {
                        parentControl.Invoke(action);
                    }
                    else
                    {                        
                        action();
                    }
                }
            }
            catch
            {
                // After the action has started, its exception is rethrown unchanged, so the action
                // never runs twice.
                if (started) throw;
                // Fallback when control could not be queried or invoked: run through parentControl
                // if it needs it, otherwise inline. Any failure here, including one thrown by the
                // action, is swallowed and the call returns normally.
                try
                {
                    if (parentControl != null && parentControl.InvokeRequired)
                    {
                        parentControl.Invoke(action);
                    }
                    else
                    {                        
                        action();
                    }
                }
                catch{ }
            }
        }


        /// <summary>
        /// Returns true when the runtime type declares a public InvokeRequired property, and also
        /// true when the check itself throws, so an object that cannot be inspected still follows
        /// the invoke path.
        /// </summary>
        private bool HasInvokeRequired(dynamic objectToCheck)
        {
            try
            {
                Type type = objectToCheck.GetType();
                if (type.GetProperty("InvokeRequired") != null)
                {
                    return true;
                }
                return false;
            }
            catch(Exception)
            {
                return true;
            }
        }

        /// <summary>
        /// Same self-marshalling pattern as GetRadListViewItems, returning a new list of the
        /// checked items only.
        /// </summary>
        public List<ListViewDataItem> GetCheckedRadListViewItems(RadListView lv)
        {
            if(lv.InvokeRequired)
                return (List<ListViewDataItem>)lv.Invoke(new Func<RadListView, List<ListViewDataItem>>(GetCheckedRadListViewItems), lv);
            else
             return lv.CheckedItems.ToList();
        }


        /// <summary>
        /// Converts HTML to plain text in which \r marks a line break and \t a table cell. A null
        /// source throws inside the try, shows the error box, and returns null.
        /// </summary>
        public string StripHtml(string source)
        {
            try
            {
               
                string output;

                // Line breaks become spaces first, so that the later greedy .* patterns, which do
                // not match line feeds, can span the whole document.
                output = source.Replace("\r", " ");
                output = output.Replace("\n", " ");
                output = output.Replace("\t", string.Empty);
               
                // Collapses runs of spaces to one so that the later patterns can assume single
                // spaces inside tags.
                output = Regex.Replace(output,
                                     "( )+",
                                     " ");

                // Each head, script and style block is handled in three steps: normalise the
                // opening tag, normalise the closing tag, then delete everything from the first
                // opening tag to the last closing tag, since .* is greedy.
                output = Regex.Replace(output,
                                       @"<( )*head([^>])*>",
                                       "<head>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"(<( )*(/)( )*head( )*>)",
                                       "</head>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(<head>).*(</head>)",
                                       string.Empty,
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*script([^>])*>",
                                       "<script>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"(<( )*(/)( )*script( )*>)",
                                       "</script>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                         "(<script>).*(</script>)",
                         string.Empty,
                         RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*style([^>])*>",
                                       "<style>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"(<( )*(/)( )*style( )*>)",
                                       "</style>",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                         "(<style>).*(</style>)",
                         string.Empty,
                         RegexOptions.IgnoreCase);

                // Layout tags become whitespace before the generic tag strip at 305: a cell opener
                // becomes a tab, br and li become one break, and div, tr and p become two.
                output = Regex.Replace(output,
                                       @"<( )*td([^>])*>",
                                       "\t",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*br( )*>",
                                       "\r",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*li( )*>",
                                       "\r",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*div([^>])*>",
                                       "\r\r",
                                       RegexOptions.IgnoreCase);                

                output = Regex.Replace(output,
                                       @"<( )*tr([^>])*>",
                                       "\r\r",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"<( )*p([^>])*>",
                                       "\r\r",
                                       RegexOptions.IgnoreCase);

                // Removes every remaining tag, including closing tags of the elements converted
                // above.
                output = Regex.Replace(output,
                                       @"<[^>]*>",
                                       string.Empty,
                                       RegexOptions.IgnoreCase);

                // Entities are decoded only after tags are stripped, so a decoded &lt; or &gt;
                // produces a literal bracket that is no longer taken for a tag.
                output = Regex.Replace(output,
                                       @"&nbsp;",
                                       " ",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&bull;",
                                       " * ",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&lsaquo;",
                                       "<",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&rsaquo;",
                                       ">",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&trade;",
                                       "(tm)",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&frasl;",
                                       "/",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&lt;",
                                       "<",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&gt;",
                                       ">",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&copy;",
                                       "(c)",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       @"&reg;",
                                       "(r)",
                                       RegexOptions.IgnoreCase);

                // Drops any other entity of two to six characters, so "&amp;" vanishes instead of
                // becoming "&".
                output = Regex.Replace(output,
                                       @"&(.{2,6});",
                                       string.Empty,
                                       RegexOptions.IgnoreCase);

                // Turns any remaining line feed into \r, so the clean-up below needs to handle
                // only one break character.
                output = output.Replace("\n", "\r");

                // Removes spaces trapped between breaks and tabs, so that runs of breaks or tabs
                // become contiguous for the collapse loop.
                output = Regex.Replace(output,
                                      "(\r)( )+(\r)",
                                      "\r\r",
                                      RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(\t)( )+(\t)",
                                       "\t\t",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(\t)( )+(\r)",
                                       "\t\r",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(\r)( )+(\t)",
                                       "\r\t",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(\r)(\t)+(\r)",
                                       "\r\r",
                                       RegexOptions.IgnoreCase);

                output = Regex.Replace(output,
                                       "(\r)(\t)+",
                                       "\r\t",
                                       RegexOptions.IgnoreCase);

                // Each pass replaces the current run with two breaks and four tabs, then lengthens
                // the search strings. Five breaks become four on the first pass, since the
                // leftover pair does not match, and two on the next; five tabs become four.
                var breaks = "\r\r\r";
                var tabs = "\t\t\t\t\t"; 

                for (var index = 0; index < output.Length; index++)
                {
                    output = output.Replace(breaks, "\r\r");
                    output = output.Replace(tabs, "\t\t\t\t");
                    breaks += "\r";
                    tabs += "\t";
                }

                return output;

            }
            catch
            {
                // On any failure the user sees a generic box, and the input comes back unchanged
                // instead of partially stripped text.
                MessageBox.Show("Error");
                return source;
            }
        }
    }
}
