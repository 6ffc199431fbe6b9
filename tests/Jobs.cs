/*
 * Drives the player end to end, one job per test: each test types a command script, the Player
 * base runs it in a new player process against the shared web service, and the assertions pick
 * apart the printed scene. Page lines name the page at each show. Entry lines carry each list
 * row's y position, texture, texts and tap number, and other lines record requests and platform
 * calls. Most scripts open a list with a command sequence prepared in Player, then tap, pull or
 * scroll before showing.
 */
using System.Linq;
using Xunit;

namespace Tests
{
    /// <summary>One test a job of ../shared/JOBS.md, through the player's scene, the loop and the web service.</summary>
    public class Jobs : Player
    {
        public Jobs(Service service) : base(service)
        {
        }

        [Fact]
        public void Start_opens_Splash_and_the_messages_open_and_close_pages()
        {
            // The six shows yield the six page names in order; the first show comes before any
            // message, which is why Splash leads.
            var output = Play("show", "send Call_GoTo_Page_Index", "show", "send Call_GoTo_Page_ZiXun", "show", "send Call_BackTo_Page_Index", "show",
                "send Call_OnlyGoTo_Page_About", "close Index", "send Call_GoTo_Page_About_Ver", "show", "send Call_BackTo_Page_About", "show");
            Assert.Equal(new[] { "page Splash", "page Index", "page ZiXun", "page Index", "page About_Ver", "page About" }, Lines(output, "page "));
        }

        [Fact]
        public void News_list_shows_page_one_with_its_big_picture_and_the_next_pages_below()
        {
            // entries[0] is the big-picture row, with only a title cut to 15 characters; the rows
            // after it carry a title and a preview.
            var entries = Entries(Play(News, "show"));
            Assert.Equal("y 0 texture " + Site + "upload/moon_show.png \"Astronomers map...\" [tap 1]", entries[0]);
            Assert.Equal("y -1.755 texture " + Site + "upload/sun_sl.png \"Quantum sensor reads brain signals\" \"A chip the size of a coin picks up fai...\" [tap 6]", entries[5]);
            // After the big picture the rows step down evenly by 0.28, from -0.635 to -3.435 over
            // twelve rows; Split(' ')[1] takes the number after the leading y.
            Assert.Equal(new[] { "0", "-0.635", "-0.915", "-1.195", "-1.475", "-1.755", "-2.035", "-2.315", "-2.595", "-2.875", "-3.155", "-3.435" }, entries.Select(e => e.Split(' ')[1]));
        }

        [Fact]
        public void Tapping_a_news_entry_opens_its_article_laid_out_from_the_title_lines()
        {
            // tap 2 opens the second news entry, and after going back, tap 1 opens the first, so
            // two article pages are shown.
            var output = Play(News, "tap 2", "show", "send Call_BackTo_Page_ZiXun", "tap 1", "show");
            // The two-line title puts Date at -4.4333, which is 1.6541 below the -2.7792 of the
            // one-line title in the next assertion; in both articles Line sits 1.125 under Date
            // and Pic sits 0.375 above it.
            Assert.Contains("page ZiXun_Content\n  Title \"Deep-sea vents host\\nunseen microbes\"\n  Date y -4.4333 \"2026-11-12\"\n  Line y -5.5583\n" +
                "  Pic y -4.0583 texture " + Site + "upload/star_show.png\n" +
                "  Content y -24.8083 \"Warm water hides a crowd of rare cells.\\nThe team reports its findings this month.\\nMore work is planned next year.\"\n", output);
            Assert.Contains("  Title \"Astronomers map the far side of a comet's icy core\"\n  Date y -2.7792 \"2026-11-11\"\n  Line y -3.9042\n" +
                "  Pic y -2.4042 texture " + Site + "upload/moon_show.png\n", output);
            Assert.Equal(new[] { "page ZiXun_Content", "page ZiXun_Content" }, Lines(output, "page "));
        }

        [Fact]
        public void TanSuo_list_shows_its_entries_with_its_own_spacing()
        {
            var entries = Entries(Play(TanSuo, "show"));
            Assert.Equal("y -0.65 texture " + Site + "upload/sun_sl.png \"Strange sea worms\" \"They eat whale bones on the sea floor.\" [tap 2]", entries[1]);
            // Rows after the first step down by about 0.3693, where the news list steps by 0.28.
            Assert.Equal(new[] { "0", "-0.65", "-1.0193", "-1.3886", "-1.7579", "-2.1273", "-2.4966" }, entries.Select(e => e.Split(' ')[1]));
        }

        [Fact]
        public void Tapping_a_TanSuo_entry_opens_its_article_and_not_the_news_selection()
        {
            // The script opens a news article, goes back to Index and opens TanSuo; Skip(1) drops
            // TanSuo's own Index message because Index is already open.
            var output = Play(News.Concat(new[] { "tap 2", "send Call_BackTo_Page_ZiXun", "send Call_BackTo_Page_Index" }).Concat(TanSuo.Skip(1)), "tap 3", "show");
            // The content request has to name the tapped TanSuo entry rather than the news entry
            // tapped earlier.
            Assert.Contains(Site + "index.php?mod=news_content_json&id=103\n", output);
            Assert.Contains("page TanSuo_Content\n  Title \"Mars rocks hold old lake beds\"\n  Date y -2.7792 \"2026-10-13\"\n  Line y -3.9042\n" +
                "  Pic y -2.4042 texture " + Site + "upload/moon_show.png\n", output);
        }

        [Fact]
        public void Picture_grid_has_two_cells_a_row_and_the_seventh_alone()
        {
            // Seven pictures fill three rows of two and a fourth row of one; rows step down by
            // about 0.6748, and tap numbers run across a row before moving down.
            Assert.Equal(new[]
            {
                "y 0 texture " + Site + "upload/moon_sl.png [tap 1] texture " + Site + "upload/sun_sl.png [tap 2]",
                "y -0.6748 texture " + Site + "upload/sun_sl.png [tap 3] texture " + Site + "upload/star_sl.png [tap 4]",
                "y -1.3495 texture " + Site + "upload/star_sl.png [tap 5] texture " + Site + "upload/moon_sl.png [tap 6]",
                "y -2.0243 texture " + Site + "upload/sun_sl.png [tap 7]",
            }, Entries(Play(TuPian, "show")));
        }

        [Fact]
        public void Tapping_a_picture_shows_its_title_and_big_picture()
        {
            var output = Play(TuPian, "tap 1", "show");
            Assert.Contains("page TuPian_Content\n  Pic texture " + Site + "upload/moon_show.png\n  Title \"A dragonfly's eye\"\n", output);
            Assert.Equal(new[] { "page TuPian_Content" }, Lines(output, "page "));
        }

        [Fact]
        public void Video_list_shows_its_entries_with_its_own_spacing()
        {
            var entries = Entries(Play(Video, "show"));
            Assert.Equal("y 0 texture " + Site + "upload/moon_show.png \"How stars are b...\" [tap 1]", entries[0]);
            Assert.Equal("y -2.0873 texture " + Site + "upload/sun_sl.png \"Northern lights\" \"A night of green curtains, sped up.\" [tap 6]", entries[5]);
            // As in TanSuo, later rows step by about 0.3693, though the second row sits at -0.61.
            Assert.Equal(new[] { "0", "-0.61", "-0.9793", "-1.3486", "-1.718", "-2.0873" }, entries.Select(e => e.Split(' ')[1]));
            // A pull as the list opens stops the load that it starts, so each entry comes once; a pull short of 200
            // reloads nothing, so the spinner stays still, and one past it reloads.
            var pulled = Play(Video.Take(2), "pull", "show", "pull 150", "show", "pull", "show");
            // Each of the three shows prints the same six entries, so the expected list is the
            // single-show entries three times over.
            Assert.Equal(entries.Concat(entries).Concat(entries), Entries(pulled));
            var angles = Angles(pulled);
            // The angle falls as the spinner turns.
            Assert.True(angles[0] == angles[1] && angles[1] > angles[2], string.Join(" ", angles));
        }

        [Fact]
        public void Tapping_a_video_plays_its_link()
        {
            // The taps run in reverse order, and the play calls follow the order of the taps.
            var output = Play(Video, "tap 2", "tap 1");
            Assert.Equal(new[] { "Handheld.PlayFullScreenMovie " + Site + "video/v2.mp4", "Handheld.PlayFullScreenMovie " + Site + "video/v1.mp4" },
                Lines(output, "Handheld."));
        }

        [Fact]
        public void Weibo_page_and_its_links_open()
        {
            // Only one show runs, so one page line is expected; each Weibo URL message prints one
            // showWebPage call.
            var output = Play("send Call_GoTo_Page_Index", "send Call_GoTo_Weibo", "show", "send Call_GoTo_Weibo_URL_01", "send Call_GoTo_Weibo_URL_02");
            Assert.Equal(new[] { "page Weibo" }, Lines(output, "page "));
            Assert.Equal(new[] { "EtceteraBinding.showWebPage http://m.weibo.cn/1000000001", "EtceteraBinding.showWebPage http://m.weibo.cn/1000000002" },
                Lines(output, "Etcetera"));
        }

        [Fact]
        public void About_and_app_links_open()
        {
            var output = Play("send Call_GoTo_About_URL_01", "send Call_GoTo_About_URL_02", "send Call_GoTo_About_URL_03",
                "send Call_GoTo_App_01", "send Call_GoTo_App_02", "send Call_GoTo_App_03");
            // Split(' ')[1] keeps the URL after the call name; the six messages map to six OpenURL
            // calls in the same order.
            Assert.Equal(new[]
            {
                "http://science.example/index.html", "http://science.example", "http://science.example/space/",
                "https://itunes.apple.com/app/example-app-one/id000000001?mt=8",
                "https://itunes.apple.com/app/example-app-two/id000000002?mt=8",
                "https://itunes.apple.com/app/example-app-three/id000000003?mt=8",
            }, Lines(output, "Application.OpenURL ").Select(line => line.Split(' ')[1]));
        }

        [Fact]
        public void Loading_spinner_turns_while_it_shows()
        {
            // One show runs on the loading news list, and another runs after moving to Index.
            var angles = Angles(Play(News, "show", "send Call_GoTo_Page_Index", "show"));
            Assert.Equal(2, angles.Length);
            Assert.True(angles[0] < 0 && angles[0] % 6 == 0, "turned " + angles[0]);
            // An equal second angle shows that the spinner stopped turning once the list page was
            // left.
            Assert.Equal(angles[0], angles[1]);
        }
    }
}
