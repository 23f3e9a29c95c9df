/*
 * Checks the value rules of Param on their own: how a raw register value becomes shown text in
 * each data mode, how text goes back to a raw value, how a value is compared with its default, how
 * the Different parameters grid adds and removes rows, and how Functions copies parameters by
 * index.
 */
using System.Collections.Generic;
using DataGridCtrl;
using QuaraVo;
using Xunit;

namespace RWTools.Tests
{
    /// <summary>The rules the Param page rests on.</summary>
    public class ParamRuleTests
    {
        /// <summary>
        /// hex picks the data mode, ratio scales the raw value, and each option becomes an Mselect
        /// whose index is its position; select and init start as "0".
        /// </summary>
        static Param param(int hex, decimal ratio, params string[] options)
        {
            Param p = new Param { hex = hex, ratio = ratio, select = "0", init = "0" };
            for (int i = 0; i < options.Length; i++)
                p.Mselect.Add(new Mselect { index = i, text = options[i] });
            return p;
        }

        [Fact]
        public void GetRatioValueShowsEachDataMode()
        {
            Param ratio = param(0, 0.1m);
            // 15 times 0.1 gives 1.5, and getRatioValue also stores the shown text in select.
            Assert.Equal("1.5", ratio.getRatioValue(15));
            Assert.Equal("1.5", ratio.select);
            Assert.Equal("70000", param(12, 1).getRatioValue(70000));
            // Mode 14 shows the value as unsigned 32-bit, so -1 reads as 4294967295; mode 12 keeps
            // 70000 as it is.
            Assert.Equal("4294967295", param(14, 1).getRatioValue(-1));
            // Mode 2 shows four hex digits; mode 1 shows eight bits, lowest first, so 5 is
            // 10100000; mode 11 is signed 16-bit, so 65535 is -1.
            Assert.Equal("00FF", param(2, 1).getRatioValue(255));
            Assert.Equal("10100000", param(1, 1).getRatioValue(5));
            Assert.Equal("-1", param(11, 1).getRatioValue(65535));
            Param options = param(100, 1, "Position", "Speed");
            Assert.Equal("Speed", options.getRatioValue(1));
            // In option mode select keeps the option index, not its text.
            Assert.Equal("1", options.select);
        }

        [Fact]
        public void SetRatioValueAndGetIntValueTurnTextIntoTheRawValue()
        {
            Assert.Equal(-5m, param(10, 1).setRatioValue("-5"));
            Assert.Equal(255m, param(2, 1).setRatioValue("FF"));
            Assert.Equal(5m, param(1, 1).setRatioValue("101"));
            Assert.Equal(70000, param(12, 1).getIntValue("70000"));
            Assert.Equal(70000, param(14, 1).getIntValue("70000"));
            Assert.Equal(15, param(0, 0.1m).getIntValue("1.5"));
            Assert.Equal(1, param(100, 1, "Position", "Speed").getIntValue("Speed"));

            Param current = param(0, 0.1m);
            current.select = "2.5";
            // With true the value is taken from select (2.5 / 0.1 = 25); with false from the text
            // passed in (9 / 0.1 = 90).
            Assert.Equal(25, current.getIntValue(true, "9"));
            Assert.Equal(90, current.getIntValue(false, "9"));

            //a binary value is shown low bit first and written back as the same raw value
            Param bits = param(1, 1);
            Assert.Equal("10100000", bits.getRatioValue(5));
            // select now holds 10100000 from the call above, and reading it back gives the raw
            // value 5 again.
            Assert.Equal(5, bits.getIntValue(true, ""));
        }

        [Fact]
        public void GetDiffComparesTheValueWithItsDefault()
        {
            // Spaces around the default do not count as a difference.
            Param p = new Param { select = "3000", init = " 3000 " };
            Assert.False(p.getDiff());
            p.select = "2500";
            Assert.True(p.getDiff());
        }

        [Fact]
        public void DifferentPageAddsAParameterOnceAndRemovesIt()
        {
            int[] rows = Ui.Run(() =>
            {
                Mproperty columns = FunConfigParam.Create().getFunctions().Mproperty;
                UserDataGridView differ = new UserDataGridView();
                // The grid takes its columns from the loaded configuration's Mproperty, and is
                // built inside Ui.Run because it is a control.
                differ.AddData(FrmTypeEnum.ParamterRW, 0, columns, new Function { index = 1001, name = "Different parameters" });
                Param p = new Param { index = 7, name = "p", address = "0007", ratio = 1, select = "2", init = "1", min = "0", max = "9" };
                differ.AddToDifferPage(new List<Param> { p }, true);
                int added = differ.getDataGridView().Rows.Count;
                // Adding the same parameter again leaves one row; passing false removes it.
                differ.AddToDifferPage(new List<Param> { p }, true);
                int again = differ.getDataGridView().Rows.Count;
                differ.AddToDifferPage(new List<Param> { p }, false);
                return new[] { added, again, differ.getDataGridView().Rows.Count };
            });
            Assert.Equal(new[] { 1, 1, 0 }, rows);
        }

        [Fact]
        public void FunctionsGetParamCopiesTheGroupsParameters()
        {
            Functions functions = new Functions();
            Function common = new Function { index = 0 };
            common.Param.Add(new Param { index = 999, name = "common only" });
            Function group = new Function { index = 1 };
            Param speed = new Param { index = 101, name = "Speed limit", address = "0101", ratio = 1, select = "3000" };
            group.Param.Add(speed);
            functions.Function.Add(common);
            functions.Function.Add(group);

            // Indexes come as one comma-separated string; 999 is only in function 0, so just the
            // copy of 101 comes back.
            List<Param> found = functions.getParam("101,999");

            Param copy = Assert.Single(found);
            Assert.NotSame(speed, copy);
            Assert.Equal("Speed limit", copy.name);
            Assert.Equal("3000", copy.select);
        }
    }
}
