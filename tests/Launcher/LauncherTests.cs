using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PenmapStart;
using Xunit;
using static Tests.Launcher.LauncherFixture;

namespace Tests.Launcher
{
    /// <summary>
    /// The launcher's jobs, each from its start (MainForm as Main makes it) through the tiles and
    /// buttons as the program joins them.
    /// </summary>
    public class LauncherTests : IClassFixture<LauncherFixture>
    {
        private readonly LauncherFixture fx;

        public LauncherTests(LauncherFixture fixture)
        {
            fx = fixture;
        }

        [Fact]
        public void Local_projects_are_listed_newest_first_with_their_info_and_thumbnail()
        {
            fx.Reset(null);
            MakeProject(fx.Projects, "Bravo", "river", "", 60);
            MakeProject(fx.Projects, "Alpha", "road north", "", 10);
            MakeProject(fx.Projects, "Charlie", "road south", "", 120);
            using (MainForm form = Start())
            {
                List<ProjectInfoControl> tiles = Tiles(form);
                Assert.Equal(new[] { "Alpha", "Bravo", "Charlie" }, tiles.Select(t => t.Info.ProjectName));
                Assert.Equal(new[] { "road", "north" }, tiles[0].Info.Tags);
                Assert.Equal("river", tiles[1].Info.PMinfo.Tags);
                Assert.NotNull(tiles[2].Info.Thumbnail);
                Assert.All(tiles, t => Assert.True(t.Visible && t.Height > 0));
            }
        }

        [Fact]
        public void The_search_panel_filters_the_tiles_by_name_and_by_tag()
        {
            fx.Reset(null);
            MakeProject(fx.Projects, "Alpha", "road north", "", 10);
            MakeProject(fx.Projects, "Bravo", "river", "", 60);
            MakeProject(fx.Projects, "Roadside", "", "", 90);
            using (MainForm form = Start())
            {
                Call(form, "pictureBoxSearchPanel_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelSearch").Visible);
                TextBox filter = Field<TextBox>(form, "textBoxFilter");
                filter.Text = "RIVER";
                Assert.Equal(new[] { "Bravo" }, Tiles(form).Where(t => t.Visible).Select(t => t.Info.ProjectName));
                filter.Text = "road";
                Assert.Equal(new[] { "Alpha", "Roadside" }, Tiles(form).Where(t => t.Visible).Select(t => t.Info.ProjectName));
                filter.Text = "";
                Assert.Equal(3, Tiles(form).Count(t => t.Visible));
                Call(form, "pictureBoxBack_Click", form, EventArgs.Empty);
                Assert.True(Field<Panel>(form, "panelMain").Visible);
            }
        }
    }
}
