using Fungus;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowCommandTests : SceneTest
    {
        [Fact]
        public void BreakLeavesTheLoopItSitsIn()
        {
            var block = MakeBlock();
            var looping = Make<BooleanVariable>();
            looping.Value = true;
            AddCommand<While>(block).condition = new BooleanData { booleanRef = looping };
            var before = AddCommand<Probe>(block);
            before.clears = looping;
            AddCommand<Break>(block);
            var inside = AddCommand<Probe>(block);
            AddCommand<End>(block);
            var after = AddCommand<Probe>(block);

            block.StartExecution();
            Assert.Equal(1, before.runs);
            Assert.Equal(0, inside.runs);
            Assert.Equal(1, after.runs);
            Assert.False(block.IsExecuting());
        }

        [Fact]
        public void BreakContinuesOutsideTheNearestLoopOrWithoutOne()
        {
            var block = MakeBlock();
            AddCommand<While>(block).condition = new BooleanData(false);
            var skipped = AddCommand<Probe>(block);
            AddCommand<End>(block);
            AddCommand<Break>(block);
            var afterLoop = AddCommand<Probe>(block);
            block.StartExecution();
            Assert.Equal(0, skipped.runs);
            Assert.Equal(1, afterLoop.runs);

            var noLoop = MakeBlock("Other");
            AddCommand<Break>(noLoop);
            var next = AddCommand<Probe>(noLoop);
            noLoop.StartExecution();
            Assert.Equal(1, next.runs);
            Assert.Equal(new Color32(253, 253, 150, 255), (Color)noLoop.CommandList[0].GetButtonColor());
        }

        [Fact]
        public void ClearMenuEmptiesTheDialogOrFlagsItsAbsence()
        {
            var menu = Make<MenuDialog>("Choices");
            menu.AddOption("Fight");
            menu.AddOption("Run");
            var block = MakeBlock();
            var clear = AddCommand<ClearMenu>(block);
            Set(clear, "menuDialog", menu);
            var next = AddCommand<Probe>(block);

            block.StartExecution();
            Assert.Equal(0, menu.DisplayedOptionsCount);
            Assert.Equal(1, next.runs);
            Assert.Equal("Choices", clear.GetSummary());

            Set(clear, "menuDialog", null);
            block.StartExecution();
            Assert.Equal(2, next.runs);
            Assert.Equal("Error: No menu dialog object selected", clear.GetSummary());
        }

        [Fact]
        public void CommentContinuesAndNamesItsCommenterOnlyWhenGiven()
        {
            var block = MakeBlock();
            var comment = AddCommand<Comment>(block);
            Set(comment, "commentText", "check the dice");
            var next = AddCommand<Probe>(block);

            block.StartExecution();
            Assert.Equal(1, next.runs);
            Assert.Equal("check the dice", comment.GetSummary());
            Set(comment, "commenterName", "Sam");
            Assert.Equal("Sam: check the dice", comment.GetSummary());
        }

        [Fact]
        public void DiceRollsContinueAtOnceOrAFrameLaterWhenWaiting()
        {
            var block = MakeBlock();
            var roll = AddCommand<tabletop_rolldice>(block);
            var next = AddCommand<Probe>(block);
            block.StartExecution();
            Assert.Equal(1, next.runs);
            Assert.Equal("Physics Roll", roll.GetSummary());

            Set(roll, "waitForRoll", true);
            Set(roll, "rollType", tabletop_rolldice.RollType.PreDetermined);
            Set(roll, "preRollType", tabletop_rolldice.preRoll.Good);
            Set(roll, "diceColour", tabletop.DiceTintType.Judah);
            block.StartExecution();
            Assert.Equal(1, next.runs);
            Frames(1);
            Assert.Equal(2, next.runs);
            Assert.Equal("Pre-Determined Good Roll Tint Judah", roll.GetSummary());
        }
    }
}
