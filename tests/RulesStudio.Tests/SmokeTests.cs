using System;
using Xunit;
using GenericUtilities;

namespace RulesStudio.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void MainWindowIsBuilt()
        {
            frmRuleStudio studio = new frmRuleStudio();
            Assert.NotNull(studio.ConnInfo);
        }
    }
}
