/*
 * Holds one parsed token as public fields: its type, text, name and a long Offset, all filled by
 * the constructor.
 */
namespace brilaTro{
public class Token
{
  public TokenType tokenType;
  public string tokenText;
  public string tokenName;
  public long Offset;
  public Token(TokenType tokenType,string tokenText,string tokenName,long Offset)
  {
  	this.tokenType=tokenType;
  	this.Offset=Offset;
  	this.tokenName=tokenName;
  	this.tokenText=tokenText;
  }
}
}
