/*
 * Centres two UI elements side by side around local x = 0 from their preferred widths plus a gap,
 * changing only x.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class UICenterHelper
    {
        /// <summary>
        /// 图片文字居中
        /// </summary>
        public static void CenterImageWithText(Image img, Text text, float offset)
        {
            // For example, an image 40 wide, text 100 wide and offset 10 give a total of 150 and a
            // half of -75. The image centre goes to -55, and the text x to -25, which is where the
            // text starts.
            float sumWidth = text.preferredWidth;
            sumWidth += img.preferredWidth;
            sumWidth += offset;
            //总宽度的一半
            float halfWidth = -sumWidth * 0.5f;
            Vector3 imgPostion = img.transform.localPosition;
            imgPostion.x = halfWidth + img.preferredWidth * 0.5f;
            img.transform.localPosition = imgPostion;
            Vector3 textPosition = text.transform.localPosition;
            textPosition.x = halfWidth + img.preferredWidth + offset;
            text.transform.localPosition = textPosition;
        }
        /// <summary>
        /// 文字文字居中
        /// </summary>
        public static void CenterTextWithText(Text textOne, Text textTwo, float offset)
        {
            // Same layout with a text in the first slot; the second text again gets its start
            // position rather than its centre.
            float sumWidth = textOne.preferredWidth;
            sumWidth += textTwo.preferredWidth;
            sumWidth += offset;
            //总宽度的一半
            float halfWidth = -sumWidth * 0.5f;
            Vector3 textOnePosition = textOne.transform.localPosition;
            textOnePosition.x = halfWidth + textOne.preferredWidth * 0.5f;
            textOne.transform.localPosition = textOnePosition;
            Vector3 textTwoPosition = textTwo.transform.localPosition;
            textTwoPosition.x = halfWidth + textOne.preferredWidth + offset;
            textTwo.transform.localPosition = textTwoPosition;
        }
    }
}
