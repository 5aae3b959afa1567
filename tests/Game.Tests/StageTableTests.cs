// DBManager: the stage table's values reach the getters by stage and mission step, and a stage
// the table lacks reads by the README's rule.
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using GoalType = DataMaster.GoalType;

namespace Game.Tests
{
    public class StageTableTests
    {
        [Fact]
        public void GettersAnswerFromTheRowOfTheStageAndStep()
        {
            using (new GameLaunch())
            {
                DBManager db = new GameObject("DBManager").AddComponent<DBManager>();
                Assert.Equal(2, db.GetStepCount(39));
                Assert.Equal(new HashSet<GoalType> { GoalType.Rock }, db.GetGoalType(39, 1));
                Assert.Equal(4, db.GetRockGoalCount(39, 1));
                Assert.Equal("000000111", db.GetBlockSectorBox(39, 1));
                Assert.Equal(56, db.GetBallCount(39, 2));
                Assert.Equal(new[] { 0, 2, 0, 0, 0 }, db.GetUFOGoalList(39, 2));
                Assert.Equal(DataMaster.LimitType.Turn, db.GetLimitType(39, 2));
                Assert.Equal('A', db.GetBossType(12, 0));
                Assert.Equal(20, db.GetBossHp(12, 0));
            }
        }

        [Fact]
        public void AStageTheTableLacksReadsTheStageItCyclesTo()
        {
            using (new GameLaunch())
            {
                DBManager db = new GameObject("DBManager").AddComponent<DBManager>();
                // 65 is not in the table: ((65 - 1) mod 50) + 1 = 15.
                Assert.Equal(1, db.GetStepCount(65));
                Assert.Equal(db.GetStarGoalList(15, 1), db.GetStarGoalList(65, 1));
                Assert.Equal(db.GetLimitValue(15, 0), db.GetLimitValue(65, 0));
                // 139 is in the table and reads its own row, not stage 39's.
                Assert.NotEqual(db.GetGoalType(39, 0), db.GetGoalType(139, 0));
            }
        }
    }
}
