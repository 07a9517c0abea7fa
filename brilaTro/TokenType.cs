/*
 * Numbers three token kinds from zero: StartToken, StopToken and TextToken.
 */
namespace brilaTro
{
    public enum TokenType
    {
        StartToken = 0, StopToken, TextToken
    }
}
