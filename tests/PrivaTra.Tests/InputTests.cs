/*
 * Feeds typed picks to DefineInput by swapping Console.In for a string reader, one point or beam
 * identifier per line, and restores the real input afterwards. Picks are two points followed by up
 * to two beam identifiers: a blank line at the second beam drops it, while an earlier blank line
 * or an unknown identifier makes DefineInput return null. Run is then given such inputs, and the
 * model is checked to hold only the supports. A last case waits for the view selection after a
 * build.
 */
namespace PrivaTra.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using Tekla.Structures;
    using Tekla.Structures.Geometry3d;
    using Tekla.Structures.Model;
    using Tekla.Structures.Model.UI;
    using Tekla.Structures.Plugins;
    using Xunit;

    /// <summary>DefineInput with picks typed on standard input, and Run behind the licence check.</summary>
    public class InputTests
    {
        [Fact]
        public void TwoPointsAndTwoBeamsGiveFourInputs()
        {
            Beam[] supports = Fixture.Supports();
            Beam first = supports[0], second = supports[1];
            // Coordinates are space-separated and may be fractional, as 5000.5 shows.
            List<InputDefinition> input = Pick("2000 1000 0\n2000 5000.5 0\n" + first.Identifier.ID + "\n" + second.Identifier.ID + "\n");
            Assert.Equal(4, input.Count);
            Assert.Equal(new Point(2000, 1000, 0), (Point)input[0].GetInput());
            Assert.Equal(new Point(2000, 5000.5, 0), (Point)input[1].GetInput());
            Assert.Equal(first.Identifier.ID, ((Identifier)input[2].GetInput()).ID);
            Assert.Equal(second.Identifier.ID, ((Identifier)input[3].GetInput()).ID);
        }

        [Fact]
        public void AnEmptyLineAtTheSecondBeamSkipsIt()
        {
            Fixture.Clear();
            Beam first = Fixture.Support(0, 0, 0, 6000);
            // The trailing blank line ends input after the first beam, giving three inputs instead
            // of four.
            List<InputDefinition> input = Pick("0 0 0\n1 1 0\n" + first.Identifier.ID + "\n\n");
            Assert.Equal(3, input.Count);
            Assert.Equal(first.Identifier.ID, ((Identifier)input[2].GetInput()).ID);
        }

        [Fact]
        public void AnInterruptedPickGivesNoInputAndRunBuildsNothing()
        {
            Fixture.Clear();
            Fixture.Support(0, 0, 0, 6000);
            // A blank line at the second point, or an identifier with no object behind it, gives
            // null rather than a shorter list.
            Assert.Null(Pick("0 0 0\n\n"));
            Assert.Null(Pick("0 0 0\n1 1 0\n999999\n"));
            // Run on null input still returns true and leaves the one support as the only object.
            Assert.True(new TeklaModelPlugin(Fixture.Data()).Run(null));
            Assert.Single(Fixture.Objects());
        }

        [Fact]
        public void TheLicenceCheckRefusesSoRunBuildsNothing()
        {
            Beam[] supports = Fixture.Supports();
            Beam first = supports[0], second = supports[1];
            List<InputDefinition> input = Pick("0 3000 0\n4000 3000 0\n" + first.Identifier.ID + "\n" + second.Identifier.ID + "\n");
            // With valid picks, Run also returns true but adds nothing beside the two supports.
            Assert.True(new TeklaModelPlugin(Fixture.Data()).Run(input));
            Assert.Equal(new[] { first.Identifier.ID, second.Identifier.ID }, Fixture.Objects().Select(modelObject => modelObject.Identifier.ID));
        }

        [Fact]
        public void TheInsertedHelperComponentIsSelectedInTheView()
        {
            // Clearing the selection first means anything selected afterwards comes from the
            // build.
            new ModelObjectSelector().Select(new System.Collections.ArrayList());
            Component helper = Fixture.Build(Fixture.Data()).OfType<Component>().Single();
            List<int> selected = new List<int>();
            // Polls up to 50 times at 20 ms, about one second, until the selection is no longer
            // empty.
            for (int wait = 0; wait < 50 && selected.Count == 0; wait++)
            {
                Thread.Sleep(20);
                for (ModelObjectEnumerator objects = new ModelObjectSelector().GetSelectedObjects(); objects.MoveNext();)
                {
                    selected.Add(objects.Current.Identifier.ID);
                }
            }

            Assert.Equal(new[] { helper.Identifier.ID }, selected);
        }

        private static List<InputDefinition> Pick(string typed)
        {
            // The real input is kept so the finally block can restore it even if DefineInput
            // throws.
            TextReader standardInput = Console.In;
            Console.SetIn(new StringReader(typed));
            try
            {
                return new TeklaModelPlugin(Fixture.Data()).DefineInput();
            }
            finally
            {
                Console.SetIn(standardInput);
            }
        }
    }
}
