/*
 * Deletes files reported by a cleaning pass over eight file categories and keeps each category's
 * panel, counters and the shared progress ring up to date. CleanReportedFile reads areaCode as a
 * selector: codes 1 to 8 each try to delete one file in a category, and codes 11 to 18 mark the
 * matching category finished by swapping its loading ring for a done mark. All categories share
 * CleenFiletype, CleenFileName, maincircle1, the running freed-byte total in totalfileSize and the
 * deleted-path list logfilelist. Each category keeps its own cleaned and failed counters and its
 * own list of files that could not be deleted. A category's finishing code belongs after its file
 * codes, since the file codes show the loading ring that the finishing code hides. CleanAreaEmpty
 * receives reports for empty categories and does nothing with them.
 */
using zenteVo;
using zenteVo.Customtool;
using System.Data.SQLite;
using System.Management;
using System.Media;
using System.Net.Http;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Brushes = System.Windows.Media.Brushes;
using Panel = System.Windows.Controls.Panel;

namespace zenteVo
{
    /// <summary>
    /// MainWindow.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class MainWindow : Window
    {
        //============================ : << 청소 메서드 모음 >>  : ============================//

        private void CleanReportedFile(int fileNumber, int areaCode, string filename, string filepath, int progress)
        {
            // filename is used as the bare file name and filepath supplies only its folder; the
            // existence check and delete use folder plus filename, while sizing and the list
            // entries use filepath as given, so both arguments should name the same file.
            string name = filename.ToString();                                       //파일명
            // Only the directory part of filepath is kept; a path with no folder gives an empty
            // string, so the combined path below becomes just filename, resolved against the
            // current directory.
            string folder = System.IO.Path.GetDirectoryName(filepath);                 //경로명

            //TEMP
            if (areaCode == 1)
            {

                // Code 1 is the temporary-file category: each file report hides its total-file
                // label and shows its loading ring, which does no harm when repeated for every
                // file.
                this.temptotfile.Visibility = Visibility.Collapsed;
                this.tempCircleload.Visibility = Visibility.Visible;

                // The category label is looked up by resource key; a missing key or a non-string
                // value gives null through as rather than an exception.
                string typeName = this.Resources["lblclentype"] as string;        //파일종류
                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                // progress is shown unchanged, so the caller decides the progress scale for each file.
                maincircle1.Value = progress;

                // size is kept as a double so it can be added straight to the parsed on-screen
                // total.
                double size = 0;
                double freedTotal = 0;

                try
                {
                    // Sizing has to come before the delete, because FileInfo.Length throws once
                    // the file is gone; any failure here only makes the file count as zero bytes
                    // freed.
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                // Only IOException is caught at this level and counted as a failure; other
                // exception types pass to the caller.
                try
                {

                    // A file that no longer exists is skipped: it goes into neither list and
                    // neither counter moves, so the cleaned and failed counts can add up to fewer
                    // than the files reported.
                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        //결권이 없는 파일은 삭제 할수 없다
                        try
                        {
                            // Delete throws for files that are locked or lack permission; the
                            // steps after it in this try run only on success, so a failed file
                            // never adds to the freed total.
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            // logfilelist collects deleted paths from every category, while each
                            // category has its own failure list.
                            this.logfilelist.Items.Add(filepath);

                            // The cleaned counter is held only as label text, so it must stay an
                            // integer; int.Parse throws on other text, and the catch below would
                            // then file the path as failed.
                            int total = int.Parse(this.temptotclen.Text) + 1;

                            temptotclen.Text = total.ToString();
                        }
                        catch
                        {
                            // listBoxtemp1 collects the temporary-category paths that could not be
                            // deleted, and temptotUsed counts them.
                            this.listBoxtemp1.Items.Add(filepath);

                            int total = int.Parse(this.temptotUsed.Text) + 1;

                            temptotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    // An IOException that reaches here counts as a failure but, unlike the inner
                    // catch, does not add the path to the failure list.
                    int total = int.Parse(this.temptotUsed.Text) + 1;

                    temptotUsed.Text = total.ToString();
                }

            }


            // The blocks are separate if statements chained in pairs, but areaCode can match only
            // one value per call, so each call runs a single block; codes outside 1 to 8 and 11 to
            // 18 change nothing.
            if (areaCode == 11)
            {
                // Code 11 closes the temporary category: its loading ring gives way to the done
                // mark, and the shared ring resets to 0 for the next category.
                this.tempCircleload.Visibility = Visibility.Collapsed;
                this.tempok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 2)
            {
                // Code 2 repeats the code 1 steps for the cache category, with key lblclentype1,
                // counters Cachetotclen and CachetotUsed, and failure list listBoxcacheresult1.
                this.Cachetotfile.Visibility = Visibility.Collapsed;
                this.CacheCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype1"] as string;        //파일종류
                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    // As for code 1, sizing comes before the delete, and a failed read counts as
                    // zero bytes.
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            // The freed total is shared by all categories, so this adds to
                            // whatever the earlier categories have already freed.
                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Cachetotclen.Text) + 1;

                            Cachetotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxcacheresult1.Items.Add(filepath);

                            int total = int.Parse(this.CachetotUsed.Text) + 1;

                            CachetotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.CachetotUsed.Text) + 1;

                    CachetotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 12)
            {
                // Code 12 finishes the cache category the same way code 11 finishes the temporary
                // one, resetting the shared ring to 0.
                this.CacheCircleload.Visibility = Visibility.Collapsed;
                this.Cacheok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 3)
            {
                // Code 3 handles the search category with key lblclentype2, counters Searchtotclen
                // and SearchtotUsed, and failure list listBoxsearchresult1.
                this.Searchtotfile.Visibility = Visibility.Collapsed;
                this.SearchCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype2"] as string;        //파일종류
                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Searchtotclen.Text) + 1;

                            Searchtotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxsearchresult1.Items.Add(filepath);

                            int total = int.Parse(this.SearchtotUsed.Text) + 1;

                            SearchtotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.SearchtotUsed.Text) + 1;

                    SearchtotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 13)
            {
                // Code 13 closes the search category and resets the shared ring to 0.
                this.SearchCircleload.Visibility = Visibility.Collapsed;
                this.Searchok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 4)
            {
                // Code 4 handles the log category with key lblclentype3, counters Logtotclen and
                // LogtotUsed, and failure list listBoxlogresult1; its deleted paths also go to the
                // shared logfilelist.
                this.Logtotfile.Visibility = Visibility.Collapsed;
                this.LogCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype3"] as string;        //파일종류

                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            // As in every category, a successful delete adds the size read before
                            // deletion, or 0 if that read failed, to the shared byte total.
                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Logtotclen.Text) + 1;

                            Logtotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxlogresult1.Items.Add(filepath);

                            int total = int.Parse(this.LogtotUsed.Text) + 1;

                            LogtotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.LogtotUsed.Text) + 1;

                    LogtotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 14)
            {
                // Code 14 closes the log category and resets the shared ring to 0.
                this.LogCircleload.Visibility = Visibility.Collapsed;
                this.Logok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 5)
            {
                // Code 5 handles the prefetch category with key lblclentype4, counters
                // Prefetchtotclen and PrefetchtotUsed, and failure list listBoxPrefetchresult1.
                this.Prefetchtotfile.Visibility = Visibility.Collapsed;
                this.PrefetchCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype4"] as string;        //파일종류

                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            // A prefetch file that is held open cannot be deleted, so it lands in
                            // listBoxPrefetchresult1 and PrefetchtotUsed instead of the cleaned
                            // count.
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Prefetchtotclen.Text) + 1;

                            Prefetchtotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxPrefetchresult1.Items.Add(filepath);

                            int total = int.Parse(this.PrefetchtotUsed.Text) + 1;

                            PrefetchtotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.PrefetchtotUsed.Text) + 1;

                    PrefetchtotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 15)
            {
                // Code 15 closes the prefetch category and resets the shared ring to 0.
                this.PrefetchCircleload.Visibility = Visibility.Collapsed;
                this.Prefetchok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 6)
            {
                // Code 6 handles the recent category with key lblclentype5, counters Recenttotclen
                // and RecenttotUsed, and failure list listBoxrecentresult1.
                this.Recenttotfile.Visibility = Visibility.Collapsed;
                this.RecentCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype5"] as string;        //파일종류

                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Recenttotclen.Text) + 1;

                            Recenttotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxrecentresult1.Items.Add(filepath);

                            int total = int.Parse(this.RecenttotUsed.Text) + 1;

                            RecenttotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.RecenttotUsed.Text) + 1;

                    RecenttotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 16)
            {
                // Code 16 closes the recent category and resets the shared ring to 0.
                this.RecentCircleload.Visibility = Visibility.Collapsed;
                this.Recentok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 7)
            {
                // Code 7 handles the error category with key lblclentype6, counters Errortotclen
                // and ErrortotUsed, and failure list listBoxerrorresult1.
                this.Errortotfile.Visibility = Visibility.Collapsed;
                this.ErrorCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype6"] as string;        //파일종류

                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Errortotclen.Text) + 1;

                            Errortotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxerrorresult1.Items.Add(filepath);

                            int total = int.Parse(this.ErrortotUsed.Text) + 1;

                            ErrortotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.ErrortotUsed.Text) + 1;

                    ErrortotUsed.Text = total.ToString();
                }

            }


            if (areaCode == 17)
            {
                // Code 17 closes the error category and resets the shared ring to 0.
                this.ErrorCircleload.Visibility = Visibility.Collapsed;
                this.Errorok.Visibility = Visibility.Visible;

                maincircle1.Value = 0;
            }
            else if (areaCode == 8)
            {
                // Code 8 handles the thumbnail category with key lblclentype7, counters
                // Thumbnailtotclen and ThumbnailtotUsed, and failure list listBoxthumbnialresult1.
                this.Thumbnailtotfile.Visibility = Visibility.Collapsed;
                this.ThumbnailCircleload.Visibility = Visibility.Visible;

                string typeName = this.Resources["lblclentype7"] as string;        //파일종류

                CleenFiletype.Text = typeName;

                CleenFileName.Text = name.ToString();                               //정리 파일명

                maincircle1.Value = progress;

                double size = 0;
                double freedTotal = 0;

                try
                {
                    size = new System.IO.FileInfo(filepath).Length;                 //용량 획득
                }
                catch
                {
                    size = 0;
                }

                try
                {

                    if (System.IO.File.Exists(System.IO.Path.Combine(folder, name)))
                    {
                        try
                        {
                            System.IO.File.Delete(System.IO.Path.Combine(folder, name));

                            freedTotal = System.Convert.ToDouble(size) + System.Convert.ToDouble(totalfileSize.Text);

                            this.totalfileSize.Text = freedTotal.ToString();

                            this.logfilelist.Items.Add(filepath);

                            int total = int.Parse(this.Thumbnailtotclen.Text) + 1;

                            Thumbnailtotclen.Text = total.ToString();
                        }
                        catch
                        {
                            this.listBoxthumbnialresult1.Items.Add(filepath);

                            int total = int.Parse(this.ThumbnailtotUsed.Text) + 1;

                            ThumbnailtotUsed.Text = total.ToString();
                        }

                    }
                }
                catch (System.IO.IOException)
                {
                    int total = int.Parse(this.ThumbnailtotUsed.Text) + 1;

                    ThumbnailtotUsed.Text = total.ToString();
                }

            }

            // Code 18 closes the thumbnail category; it is a plain if after the code 8 block,
            // which is fine because areaCode cannot equal both.
            if (areaCode == 18)
            {
                this.ThumbnailCircleload.Visibility = Visibility.Collapsed;
                this.Thumbnailok.Visibility = Visibility.Visible;

                // Unlike codes 11 to 17, which reset the ring to 0, this step leaves it full at
                // 100.
                maincircle1.Value = 100;
            }
        }


        /// <summary>
        /// Called when a category folder is empty; like the other scans' nothing-found callbacks
        /// it has nothing to show.
        /// </summary>
        private void CleanAreaEmpty(int nothingFound)
        {
        }
    }
}
