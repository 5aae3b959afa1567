// TextMaster.GetText, which every screen's texts go through.
using UnityEngine;
using Xunit;
using LanguageType = DataMaster.LanguageType;
using TextCode = TextMaster.TextCode;

namespace Game.Tests
{
    public class TextMasterTests
    {
        [Fact]
        public void GivesTheLanguagesLineOrTheDefaultForALanguageWithoutOne()
        {
            using (new GameLaunch())
            {
                TextMaster texts = new GameObject("TextMaster").AddComponent<TextMaster>();
                Assert.Equal("축하합니다, 모든 스테이지를 클리어하셨습니다!", texts.GetText(TextCode.AllClear, LanguageType.Korean));
                Assert.Equal("Glückwunsch! Du hast alle Level geschafft!", texts.GetText(TextCode.AllClear, LanguageType.German));
                Assert.Equal("Congratulations! You cleared all stages!", texts.GetText(TextCode.AllClear, (LanguageType)99));
            }
        }
    }
}
