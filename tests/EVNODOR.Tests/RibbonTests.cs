using EVNODOR.Contracts;
using EVNODOR.Services;
using EVNODOR.Windows.Commands;
using Xunit;

namespace EVNODOR.Tests
{
    public class RibbonTests
    {
        [Fact]
        public void ApplyEnablesOnceThePositionIsNamed()
        {
            Runtime.Load();
            // The ribbon's apply command, created as CommandProvider creates it (its other commands need WPF).
            var apply = new PositionApplyCommand();
            var position = (IPosition)ApplicationServices.getService<IViewController>().Model;
            bool asked = false;
            apply.CanExecuteChanged += (sender, e) => asked = true;
            Assert.False(apply.CanExecute(position));

            // What the ribbon's PositionName setter does.
            position.Name = "P1";

            Assert.True(asked);
            Assert.True(apply.CanExecute(position));
        }
    }
}
