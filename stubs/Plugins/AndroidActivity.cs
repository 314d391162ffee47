// Stand-in for the game's Java activity, reached through Unity's Android bridge: store purchases
// and quitting. "InAppInit_U" does nothing; "OnQuit" quits. "InAppBuyItem_U" answers as a store
// whose purchase is not paid: InAppBuyItemResult with a failure code goes to the scene's script.
// Only a test's own call (AnswerPaid) makes it answer paid, with the consume result a store sends
// for a paid item.
using UnityEngine;

public class AndroidActivity
{
    private static AndroidActivity s_pInstance = new AndroidActivity();
    internal static bool s_bAnswerPaid = false;

    public static AndroidActivity GetInstance()
    {
        return s_pInstance;
    }

    public AndroidActivity GetCurActivity()
    {
        return this;
    }

    public void Call(string szMethod, params object[] args)
    {
        switch (szMethod)
        {
            case "OnQuit":
                Application.Quit();
                break;
            case "InAppBuyItem_U":
                SceneBase pScene = Object.FindObjectOfType<SceneBase>();
                if (s_bAnswerPaid)
                    pScene.SendMessage("InAppConsumeResult", "{\"Result\":0,\"Sku\":\"" + args[0] + "\"}");
                else
                    pScene.SendMessage("InAppBuyItemResult", "-1");
                break;
        }
    }
}
