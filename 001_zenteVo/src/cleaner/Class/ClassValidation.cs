/*
 * Offers two independent email checks, one by parsing with MailAddress and one by regular
 * expression.
 */
using System.Net.Mail;
using System.Text.RegularExpressions;

namespace cleaner.Class
{
    public class ClassValidation
    {
        public static bool IsValidMailAddress1(string mail)
        {
            try
            {
                MailAddress parsed = new MailAddress(mail);

                return true;
            }
            catch
            {
                return false;
            }
        }
        public static bool IsValidMailAddress2(string mailAddress)
        {
            return Regex.IsMatch(mailAddress, @"^([\w\.\-]+)@([\w\-]+)((\.(\w){2,3})+)$");
        }
    }
}
