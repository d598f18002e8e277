/*
 * Login outcomes numbered implicitly from 0, with SUCCESS as the default value.
 */
namespace TelleLia.Email.Opration
{
    public enum AuthenticationResponse
    {
        SUCCESS,			//认证成功
        INVALIDUSER,		//无效的登陆用户名
        INVALIDPASSWORD,	//无效的登陆密码
        INVALIDUSERORPASSWORD	//无效的登陆用户名和登陆密码
    }
}
