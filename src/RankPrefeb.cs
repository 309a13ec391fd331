/*
 * Renders one ranking row. The four-argument SetData maps the row index to TDNameTable row index +
 * 1. It takes a user ID from the name column picked by nameIndex and a token count from the asset
 * column picked by scoreIndex, then fills in the name, avatar and formatted tokens. The top three
 * ranks get their own background. The three-argument SetData fills the player's own row from given
 * text and hides its avatar.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class RankPrefeb : UListItemView
    {
        [SerializeField]
        private Text m_TxtRank;
        [SerializeField]
        private Text m_TxtName;
        [SerializeField]
        private Text m_TxtTokens;
        [SerializeField]
        private Image m_ImgHead;
        [SerializeField]
        private Image m_ImgRankBg;

        private ResLoader m_Loader;
        public void SetData(ResLoader loader, int index, int nameIndex, int scoreIndex)
        {
            // The loader must be stored before SetRank, which loads the rank background through
            // it.
            m_Loader = loader;
            var tdNameTemp = TDNameTable.GetData(index + 1);
            SetRank(index);
            // An index outside 0 to 4 leaves user ID 1 and 0 tokens; the name columns hold text,
            // and int.Parse throws if one is not a whole number.
            var nameTempIndex = 1;
            switch (nameIndex)
            {
                case 0:
                    nameTempIndex = int.Parse(tdNameTemp.name_1);
                    break;
                case 1:
                    nameTempIndex = int.Parse(tdNameTemp.name_2);
                    break;
                case 2:
                    nameTempIndex = int.Parse(tdNameTemp.name_3);
                    break;
                case 3:
                    nameTempIndex = int.Parse(tdNameTemp.name_5);
                    break;
                case 4:
                    nameTempIndex = int.Parse(tdNameTemp.name_5);
                    break;
            }
            var userInfoData = TDUserInfoTable.GetData(nameTempIndex);
            m_TxtName.text = userInfoData.shortname;
            var tokensTemp = 0;
            switch (scoreIndex)
            {
                case 0:
                    tokensTemp = tdNameTemp.asset_1;
                    break;
                case 1:
                    tokensTemp = tdNameTemp.asset_2;
                    break;
                case 2:
                    tokensTemp = tdNameTemp.asset_3;
                    break;
                case 3:
                    tokensTemp = tdNameTemp.asset_4;
                    break;
                case 4:
                    tokensTemp = tdNameTemp.asset_5;
                    break;
            }
            // Avatars are named "name (n)" after the user ID; if no sprite is found the head image
            // is hidden.
            m_ImgHead.sprite = GameExtensions.FindSprite(m_Loader, "UserSpritesData", string.Format("name ({0})", nameTempIndex));
            m_ImgHead.gameObject.SetActive(m_ImgHead.sprite != null);
            m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(tokensTemp.ToString(), 3);
        }

        private void SetRank(int index)
        {
            var rankTemp = index + 1;
            // Index 0 to 2 (ranks 1 to 3) get white text on rank_bg_2; index 3 gives rank 4 in
            // black on rank_bg.
            if (rankTemp <= 3)
            {
                m_TxtRank.color = Color.white;
                m_ImgRankBg.sprite = GameExtensions.FindSprite(m_Loader, "RankSpritesData", "rank_bg_2");
            }
            else
            {
                m_TxtRank.color = Color.black;
                m_ImgRankBg.sprite = GameExtensions.FindSprite(m_Loader, "RankSpritesData", "rank_bg");
            }
            m_TxtRank.text = rankTemp.ToString();
        }

        public void SetData(string rank, string name, int tokens)
        {
            // Rank colour and background are not touched here, so they keep whatever this row last
            // had.
            m_ImgHead.gameObject.SetActive(false);
            m_TxtRank.text = rank;
            m_TxtName.text = name;
            m_TxtTokens.text = BigIntHelper.Convert2CurrencyFormat(tokens.ToString(), 3);
        }
    }
}
