/*
 * Checks the smaller rules behind the job tests: text cut lengths, when a pull reloads, when
 * paging stops, and what the scene shows when the service, a picture or a URL is missing. Each
 * test runs its own player script against the class's shared service, and one test points the
 * player at an unused port instead.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>The rules, branches and error paths that the jobs rest on.</summary>
    public class Rules : Player
    {
        public Rules(Service service) : base(service)
        {
        }

        [Fact]
        public void Titles_and_previews_are_cut_at_their_limits()
        {
            var news = Entries(Play(News, "show"));
            // A 35-character news title and a 39-character preview pass whole; longer ones keep 35
            // and 38 characters followed by "...".
            Assert.Contains("\"Deep-sea vents host unseen microbes\" \"Warm water hides a crowd of rare cells.\"", news[1]);
            Assert.Contains("\"Glacier melt in the Alps speeds up ...\" \"Ten years of melt equal the fifty prio...\"", news[2]);
            var tanSuo = Entries(Play(TanSuo, "show"));
            // TanSuo's big-picture first entry keeps 15 characters, as in the news list; later
            // rows keep 17.
            Assert.Contains("\"Inside a black ...\"", tanSuo[0]);
            Assert.Contains("\"Strange sea worms\"", tanSuo[1]);
            Assert.Contains("\"Mars rocks hold o...\"", tanSuo[2]);
        }

        [Fact]
        public void A_pull_past_200_reloads_page_one_of_the_news_list_and_the_picture_grid()
        {
            // pull 150 stays under 200, so only the opening load asks for page 1.
            Assert.Single(Lines(Play(News, "pull 150"), Site + "index.php?page=1&mod=news_list_json"));
            var news = Play(News, "pull", "show");
            Assert.Equal(2, Lines(news, Site + "index.php?page=1&mod=news_list_json").Length);
            // The second page-1 request comes from the pull, and the list still holds the twelve
            // rows of the unpulled list.
            Assert.Equal(12, Entries(news).Length);
            var grid = Play(TuPian, "pull", "show");
            Assert.Equal(2, Lines(grid, Site + "index.php?page=1&mod=tupian_list_json").Length);
            Assert.Equal(4, Entries(grid).Length);
        }

        [Fact]
        public void A_short_page_ends_the_paging()
        {
            var output = Play(News, "scroll 0.3");
            // For ".../index.php?page=3&mod=news_list_json" the two splits leave "3"; after the
            // third page no further page is requested.
            Assert.Equal(new[] { "1", "2", "3" }, Lines(output, Site + "index.php?page=").Select(line => line.Split('=')[1].Split('&')[0]));
        }

        [Fact]
        public void An_unreachable_service_shows_the_network_error_and_adds_nothing()
        {
            // FreePort returns a port with no listener, so every request through the proxy fails.
            var output = Play(FreePort(), News.Append("show").ToArray());
            Assert.Contains("  NetworkError shows", output);
            Assert.Contains("  Loading hidden", output);
            Assert.Empty(Entries(output));
        }

        [Fact]
        public void An_article_whose_picture_cannot_be_had_keeps_the_placeholder()
        {
            // The fourth news entry's picture cannot be had, so Pic keeps its placeholder at
            // -2.4042, the position it takes under a one-line title.
            Assert.Contains("  Pic y -2.4042 texture blank placeholder\n", Play(News, "tap 4", "show"));
        }

        [Fact]
        public void The_picture_page_with_no_URL_shows_only_the_title()
        {
            var output = Play("send Call_GoTo_Page_TuPian_Content", "show");
            // Opening the page directly gives it no picture URL, so no Pic line prints and the
            // spinner stays hidden at angle 0.
            Assert.EndsWith("page TuPian_Content\n  Title \"\"\n  Loading hidden angle 0\n", output);
        }
    }
}
