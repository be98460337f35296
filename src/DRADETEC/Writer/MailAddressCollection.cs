/*
 * Holds mail address strings and validates each one against a whole-string pattern as it is added.
 * ValidateAddresses is internal and can switch that check off, letting any string through. Removal
 * matches by exact string and drops every copy.
 */
namespace DRADETEC.Writer
{
    using System;
    using System.Collections;
    using System.Text.RegularExpressions;

    public class MailAddressCollection : CollectionBase
    {
        private bool addCheck;
        /// <summary>
        /// The ^ and $ anchors force the entire string to match, so an address merely embedded in
        /// other text is rejected. The compiled pattern is shared by all instances.
        /// </summary>
        private static Regex MailAddressPattern = new Regex("^" + MimeConstants.MailAddressPattern + "$", RegexOptions.Compiled);

        public MailAddressCollection()
        {
            this.addCheck = true;
        }

        public void Add(string Address)
        {
            if (this.addCheck && !IsAddressPattern(Address))
            {
                throw new StringIsNotMailAddressException("設定した文字列[" + Address + "]はメールアドレスとして認識できません。");
            }
            base.List.Add(Address);
        }

        /// <summary>
        /// Each address is checked and then added before the next one is checked. An invalid entry
        /// part way through throws after the earlier entries are already in the list.
        /// </summary>
        public void AddRange(params string[] AddressList)
        {
            foreach (string str in AddressList)
            {
                if (this.addCheck && !IsAddressPattern(str))
                {
                    throw new StringIsNotMailAddressException("設定した文字列[" + str + "]はメールアドレスとして認識できません。");
                }
                base.List.Add(str);
            }
        }

        /// <summary>
        /// Regex.IsMatch throws ArgumentNullException for a null address.
        /// </summary>
        public static bool IsAddressPattern(string Address) => 
            MailAddressPattern.IsMatch(Address);

        public void Remove(string Address)
        {
            // Iterating backwards keeps RemoveAt from shifting items that have not been visited
            // yet. Every exact, case-sensitive duplicate is removed.
            for (int i = base.List.Count - 1; 0 <= i; i--)
            {
                if (((string) base.List[i]).Equals(Address))
                {
                    base.List.RemoveAt(i);
                }
            }
        }

        internal bool ValidateAddresses
        {
            get => 
                this.addCheck;
            set
            {
                this.addCheck = value;
            }
        }
    }
}
