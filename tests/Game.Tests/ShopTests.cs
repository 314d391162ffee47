/*
 * Tests the shop scene's purchases by seeding balances on the shared user info before the first
 * Run, then tapping through the buy, confirm and close dialogs. After each purchase a test checks
 * the screen text, the in-memory balances and, in one case, UserInfo.json under play.Data.
 * Cash-tab tests depend on the static AndroidActivity.s_bAnswerPaid flag that decides whether the
 * store answers paid, so the test that sets it resets it in finally.
 */
using System.IO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Returns the singleton's user info, which the shop reads and writes, so tests seed
        /// balances here and read results back from it.
        /// </summary>
        static UserInfo.CUserInfoBase Save()
        {
            return Singleton<UserInfo.UserInfoItem>.Instance.GetUserInfo();
        }

        [Fact]
        public void BuyingAnAircraftWithMissionMoneyOwnsItInTheSaveAndHidesTheBuyButtons()
        {
            using (Play play = new Play("Shop"))
            {
                // 6000 against the 5000 price leaves 1000, which the screen shows as "1,000" and
                // the saved JSON as 1000.
                Save().SetMissionMoney(6000);
                string screen = play.Run("wait 0.5");
                Assert.Contains("\"Hawk\"", screen);
                Assert.Contains("\"5000\"", screen);
                // Before any purchase the character model stands exactly at the CHARPOSITION
                // marker.
                Assert.Equal(GameObject.Find("CHARPOSITION").transform.position, GameObject.Find("MYCHAR").transform.position);

                screen = play.Run("tap 670 70");
                Assert.Contains("Buy Hawk?\\nMission Money: 6000  Price: 5000", screen);
                // (520,250) confirms the dialog and (640,250) closes the result.
                screen = play.Run("tap 520 250");
                Assert.Contains("Purchase complete.", screen);
                screen = play.Run("tap 640 250");
                Assert.Contains("\"1,000\"", screen);
                Assert.Contains("\"Owned\"", screen);
                // Once the aircraft is owned, both buy buttons are gone from the screen.
                Assert.DoesNotContain("UIBUTTON_5", screen);
                Assert.DoesNotContain("UIBUTTON_6", screen);
                Assert.Contains("\"m_lMissionMoney\":1000", File.ReadAllText(Path.Combine(play.Data, "UserInfo.json")));
                Assert.Contains("{\"m_bHave\":true,\"m_iIndex\":1}", File.ReadAllText(Path.Combine(play.Data, "UserInfo.json")));

                play.Run("tap 90 670");
                Assert.Contains("'MainMenu'", play.Output.ToString());
            }
        }

        [Fact]
        public void AnExactGoldBalanceBuysTheAircraft()
        {
            using (Play play = new Play("Shop"))
            {
                // A balance equal to the 100 price must be enough, and it leaves exactly 0.
                Save().SetCashPoint(100);
                // (200,380) selects the second aircraft and (930,70) opens its gold purchase.
                string screen = play.Run("wait 0.5", "tap 200 380", "tap 930 70");
                Assert.Contains("Buy Falcon?\\nGold: 100  Price: 100", screen);
                play.Run("tap 520 250", "tap 640 250");
                Assert.Equal(0, Save().GetCashPoint());
                Assert.True(Save().GetAirplane()[1].m_bHave);
            }
        }

        [Fact]
        public void ABalanceOneShortShowsThePurchaseErrorAndTakesNothing()
        {
            using (Play play = new Play("Shop"))
            {
                // 4999 is one below the 5000 price, so the error shows and nothing changes.
                Save().SetMissionMoney(4999);
                string screen = play.Run("wait 0.5", "tap 670 70");
                Assert.Contains("Not enough Mission Money.", screen);
                // Closing the error and pressing Escape returns to MainMenu.
                play.Run("tap 640 250", "key Escape");
                Assert.Equal(4999, Save().GetMissionMoney());
                Assert.False(Save().GetAirplane()[0].m_bHave);
                Assert.Contains("'MainMenu'", play.Output.ToString());
            }
        }

        [Fact]
        public void TheMissionMoneyTabBuysMissionMoneyWithGold()
        {
            using (Play play = new Play("Shop"))
            {
                // After buying 2500 Mission Money the gold reads 40, so this pack costs 20 of the
                // 60.
                Save().SetCashPoint(60);
                string screen = play.Run("wait 0.5", "tap 640 590", "tap 200 380");
                Assert.Contains("\"2500 Mission Money\"", screen);
                screen = play.Run("tap 930 70", "tap 520 250");
                Assert.Contains("Purchase complete.", screen);
                Assert.Contains("\"2,500\"", screen);
                Assert.Contains("\"40\"", screen);
            }
        }

        [Fact]
        public void TheStoreAnswersUnpaidSoTheCashTabAddsNoGold()
        {
            using (Play play = new Play("Shop"))
            {
                // (420,590) opens the cash tab, (200,280) picks a pack and (1160,70) asks the
                // store to buy it.
                string screen = play.Run("wait 0.5", "tap 420 590", "tap 200 280", "tap 1160 70");
                Assert.Contains("The purchase failed.", screen);
                Assert.Equal(0, Save().GetCashPoint());
            }
        }

        [Fact]
        public void APaidAnswerAddsThePackOfItsSku()
        {
            // The flag is static, so the finally block resets it to keep other tests getting the
            // unpaid answer.
            AndroidActivity.s_bAnswerPaid = true;
            try
            {
                using (Play play = new Play("Shop"))
                {
                    string screen = play.Run("wait 0.5", "tap 420 590", "tap 200 280", "tap 1160 70");
                    Assert.Contains("Purchase complete.", screen);
                    // The paid answer adds the 300 gold of the chosen pack.
                    Assert.Equal(300, Save().GetCashPoint());
                }
            }
            finally
            {
                AndroidActivity.s_bAnswerPaid = false;
            }
        }
    }
}
