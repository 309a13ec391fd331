/*
 * Registers UI panels with UIDataTable, pairing each panel ID with a relative prefab path and, in
 * most entries, a bool and an int. RegisterStaticPanel is static and registers only the logo
 * panel, with asset-bundle mode off. The module's OnComAwake sets the same path prefixes and then
 * registers all the other panels. SetABMode(true) comes before the engine and SDK entries and
 * SetABMode(false) before the guide and game panels, so the order of the calls groups the panels
 * by that mode. Both entry points call InitUIPath before adding any panel.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class UIDataModule : AbstractModule
    {
        /// <summary>
        /// Static, so it can run without a module instance; it sets the same prefixes as the full
        /// registration but adds only the logo panel.
        /// </summary>
        public static void RegisterStaticPanel()
        {
            InitUIPath();
            UIDataTable.SetABMode(false);
            UIDataTable.AddPanelData<UIID>(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, 0);
        }

        /// <summary>
        /// Calls InitUIPath again, so the prefixes are set even when RegisterStaticPanel has not
        /// run first.
        /// </summary>
        protected override void OnComAwake()
        {
            InitUIPath();
            RegisterAllPanel();
        }

        static void InitUIPath()
        {
            // PanelData and PageData get the same template string, which contains one {0}
            // placeholder.
            PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
            PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
        }

        void RegisterAllPanel()
        {
            // EngineUI
            UIDataTable.SetABMode(true);
            // These four engine panels and the two SDK entries after them are added after
            // SetABMode(true); in this group the last two arguments are true and 1, except the two
            // SDK entries, which use false and 1 and true and 0.
            UIDataTable.AddPanelData<EngineUI>(EngineUI.FloatMessagePanel, null,                // FloatMessagePanel
                "Common/FloatMessagePanel", true, 1);
            UIDataTable.AddPanelData<EngineUI>(EngineUI.MsgBoxPanel, null,                      // MsgBoxPanel
                "Common/MsgBoxPanel", true, 1);
            UIDataTable.AddPanelData<EngineUI>(EngineUI.MaskPanel, null,                        // MaskPanel
                "Common/MaskPanel", true, 1);
            UIDataTable.AddPanelData<EngineUI>(EngineUI.ColorFadeTransition, null,              // ColorFadeTransition
                "Common/ColorFadeTransition", true, 1);

            // SDK
            UIDataTable.AddPanelData<SDKUI>(SDKUI.AdDisplayer, null,                            // AdDisplayer
                "Common/AdDisplayer", false, 1);
            // Unlike the other entries, the path has no folder part and the trailing int is 0.
            UIDataTable.AddPanelData<SDKUI>(SDKUI.OfficialVersionAdPanel, null,           // OfficialVersionAdPanel
                "OfficialVersionAdPanel", true, 0);


            // From here to the end, registration happens with asset-bundle mode off, the same as
            // the logo panel in RegisterStaticPanel.
            UIDataTable.SetABMode(false);

            // Guide
            UIDataTable.AddPanelData<UIID>(UIID.UIClipPanel, null,
                "Guide/UIClipPanel");

            // The guide entries pass only the ID, null and a path, leaving out the last two
            // arguments. HighlightMaskPanel and GuideHandPanel use the EngineUI enum even though
            // they sit in the Guide folder.
            UIDataTable.AddPanelData<UIID>(UIID.GuideSpineHandPanel, null,
                "Guide/GuideSpineHandPanel");

            UIDataTable.AddPanelData<EngineUI>(EngineUI.HighlightMaskPanel, null,
                "Guide/HighlightMaskPanel");

            UIDataTable.AddPanelData<EngineUI>(EngineUI.GuideHandPanel, null,
                "Guide/GuideHandPanel");

            UIDataTable.AddPanelData<UIID>(UIID.GuideWordsPanel, null,
                "Guide/GuideWordsPanel");

            // TempGuidePanel is grouped with the guide entries but its prefab sits in the
            // GamePanel folder.
            UIDataTable.AddPanelData<UIID>(UIID.TempGuidePanel, null,
                "GamePanel/TempGuidePanel");

            // General
            UIDataTable.AddPanelData<UIID>(UIID.WorldUIPanel, null,
            "GamePanel/WorldUIPanel", true, 1);

            // The loading and gaming panels pass true and 1, like most entries in the game
            // section.
            UIDataTable.AddPanelData<UIID>(UIID.LoadingPanel, null,
                "GamePanel/LoadingPanel", true, 1);

            UIDataTable.AddPanelData<UIID>(UIID.GamingPanel, null,
                "GamePanel/GamingPanel", true, 1);

            UIDataTable.AddPanelData<UIID>(UIID.ScratchPanel, null,
                "GamePanel/ScratchPanel", true, 1);                                   // Scratch

            // The ID LeftPanel points at a prefab named LeftBorderPanel, so here the ID and the
            // file name differ.
            UIDataTable.AddPanelData<UIID>(UIID.LeftPanel, null,
                "GamePanel/LeftBorderPanel", true, 1);                                   // LeftBorderPanel
            UIDataTable.AddPanelData<UIID>(UIID.FreeTokensPanel, null,
                "GamePanel/FreeTokensPanel", true, 1);                                   // TokensPanel
            UIDataTable.AddPanelData<UIID>(UIID.RedeemCashPanel, null,
                "GamePanel/RedeemCashPanel", true, 1);                                // CashPanel

            UIDataTable.AddPanelData<UIID>(UIID.RedeemRewardPanel, null,
                "GamePanel/RedeemRewardPanel", true, 1);                                // RedeemRewardPanel

            // SpinTicketPanel, GetTicketPanel, WaittingPanel, CommonPopPanel and RankPanel leave
            // out the last two arguments, like the guide entries.
            UIDataTable.AddPanelData<UIID>(UIID.SpinTicketPanel, null,
                "GamePanel/SpinTicketPanel");                                  // SpinTicketPanel

            UIDataTable.AddPanelData<UIID>(UIID.GetTicketPanel, null,
                "GamePanel/GetTicketPanel");                                       // GetTicketPanel

            UIDataTable.AddPanelData<UIID>(UIID.WaittingPanel, null,
                "GamePanel/WaittingPanel");                                          // WaittingPanel
            UIDataTable.AddPanelData<UIID>(UIID.CommonPopPanel, null,
                "GamePanel/CommonPopPanel");                                    // CommonPopPanel

            // Other Panel
            UIDataTable.AddPanelData<UIID>(UIID.RankPanel, null,
                "GamePanel/RankPanel");                                         // RankPanel

            UIDataTable.AddPanelData<UIID>(UIID.RulePanel, null,
                "GamePanel/RulePanel", true, 1);                                     // RulePanel

            UIDataTable.AddPanelData<UIID>(UIID.BottomInfoPanel, null,
                "GamePanel/BottomInfoPanel", true, 1);                                 // BottomInfoPanel

            UIDataTable.AddPanelData<UIID>(UIID.RedeemRewardDetialPanel, null,
                "GamePanel/RedeemRewardDetialPanel", true, 1);                                 // RewardDetailPanel
            UIDataTable.AddPanelData<UIID>(UIID.SignPanel, null,
                "GamePanel/SignPanel", true, 1);                                 // SignPanel


            // The lotto panels use their own LottoPanel folder instead of GamePanel.
            UIDataTable.AddPanelData<UIID>(UIID.LottoPickPanel, null,
            "LottoPanel/LottoPickPanel", true, 1);                                          // LottoPickPanel
            UIDataTable.AddPanelData<UIID>(UIID.LottoNumberPanel, null,
            "LottoPanel/LottoNumberPanel", true, 1);                                          // LottoNumberPanel
            

            UIDataTable.AddPanelData<UIID>(UIID.WheelPanel, null,
                "GamePanel/WheelPanel", true, 1);                                          // Wheel

            UIDataTable.AddPanelData<UIID>(UIID.BuyTicketPanel, null,
                "GamePanel/BuyTicketPanel", true, 1);                          // BuyTicketPanel
            UIDataTable.AddPanelData<UIID>(UIID.RatePanel, null,
                "GamePanel/RatePanel", true, 1);                                // RatePanel

            UIDataTable.AddPanelData<UIID>(UIID.AccountPanel, null,
                "GamePanel/AccountPanel", true, 1);                                // AccountPanel
            UIDataTable.AddPanelData<UIID>(UIID.RecordPanel, null,
                "GamePanel/RecordPanel", true, 1);                                // RecordPanel

            UIDataTable.AddPanelData<UIID>(UIID.SigninPanel, null,
                "GamePanel/SigninPanel", true, 1);                                // SignInPanel
            UIDataTable.AddPanelData<UIID>(UIID.GameSettingPanel, null,
                "GamePanel/GameSettingPanel", true, 1);                                // SettingPanel
            UIDataTable.AddPanelData<UIID>(UIID.InvitePanel, null, "GamePanel/InvitePanel",
                true, 1);                                // InvitePanel

            //catch gold
            UIDataTable.AddPanelData<UIID>(UIID.CatchGoldPanel, null, "GamePanel/CatchGoldPanel", 
                true, 1);                         //CatchGoldPanel
            UIDataTable.AddPanelData<UIID>(UIID.CatchGoldPopPanel, null, "GamePanel/CatchGoldPopPanel",
                true, 1);                  //CatchGoldPopPanel

            //flipcar
            UIDataTable.AddPanelData<UIID>(UIID.FlopGamePanel, null, "GamePanel/FlopGamePanel",
                true, 1);                         //FlopGamePanel

            // The flop panels sit in the GamePanel folder and pass true and 1, like the catch gold
            // entries above.
            UIDataTable.AddPanelData<UIID>(UIID.FlopVideoPopPanel, null, "GamePanel/FlopVideoPopPanel", 
                true, 1);                         //FlopVideoPopPanel
            UIDataTable.AddPanelData<UIID>(UIID.FlopStartPopPanel, null, "GamePanel/FlopStartPopPanel",
                true, 1);                  //FlopStartPopPanel

            UIDataTable.AddPanelData<UIID>(UIID.MainGamePanel, null, "GamePanel/MainGamePanel",
                true, 1);                  //MainGamePanel
            
            UIDataTable.AddPanelData<UIID>(UIID.EarnMorePanel, null, "GamePanel/EarnMorePanel",
                true, 1);                  //EarnMorePanel
            
            // LogoutPanel is the last entry and still falls under the SetABMode(false) call made
            // before the guide panels.
            UIDataTable.AddPanelData<UIID>(UIID.LogoutPanel, null, "GamePanel/LogoutPanel",
                true, 1);                  //LogoutPanel
        }
    }
}
