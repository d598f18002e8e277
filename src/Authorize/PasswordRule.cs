/*
 * One WebPasswordRule row as PasswordStrengthChecker loads it. For each Need field and the two
 * length limits, 0 turns that check off, and EnableRule 0 turns off all of them.
 */
namespace TelleLia.Authorize
{
    public class PasswordRule
    {
        public int EnableRule;
        public int MinLenth;
        public int NeedChar;
        public int NeedUpperCase;
        public int NeedLowerCase;
        public int NeedNumber;
        public int NeedSpecialChar;
        public string SpecialCharList;

        public int EnableLoginPwdRule;
        public int MaxLenth;
    }
}
