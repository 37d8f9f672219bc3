// Заглушка (stand-in) входа в систему: настоящий вход здесь не воссоздаётся.
// Запрос с ?usverr=ИМЯ кладёт ИМЯ в Session["usverr"], как это делал бы настоящий вход;
// страница читает пользователя только оттуда.
using System;
using System.Web;

/// <summary>
/// Copies the usverr query-string value into session state once the session is acquired, so later
/// requests in that session keep that user; Dispose has nothing to release.
/// </summary>
public class SignIn : IHttpModule
{
    public void Init(HttpApplication context)
    {
        context.PostAcquireRequestState += delegate
        {
            HttpContext http = context.Context;
            if (http.Session != null && http.Request.QueryString["usverr"] != null)
                http.Session["usverr"] = http.Request.QueryString["usverr"];
        };
    }

    public void Dispose()
    {
    }
}
