/*
 * Builds a fresh temp tree for each test. Its "folder" holds a hidden ".a", subfolders b/b1 and
 * c/c1, and files x.txt and y.log. Symbolic links named "C:" (to that folder) and "R:" (to
 * /dev/shm) sit beside it, and the tree becomes the current folder so the drive names resolve to
 * those links. Each test drives cFileList, cNavigator or a module and checks rows, colours, counts
 * or effects. Dispose restores the current folder before deleting the tree.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using FileNavigator;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Runs the controls and modules on folders made by hand, through the stand-ins in stubs/.
    /// The current folder holds the drive links, so these tests share one class and run in turn.
    /// </summary>
    public class FileNavigatorTests : IDisposable
    {
        /// <summary>
        /// Captured before the constructor changes the current folder, so Dispose can put it back.
        /// </summary>
        private readonly string savedFolder = Environment.CurrentDirectory;
        /// <summary>
        /// A random name gives each test instance a tree of its own.
        /// </summary>
        private readonly string drives = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        private readonly string folder;

        public FileNavigatorTests()
        {
            // The link target "folder" is relative, so the C: link resolves inside this same tree.
            folder = Path.Combine(drives, "folder");
            // The leading dot makes ".a" the hidden entry that the colour checks look for.
            foreach (string name in new[] { ".a", "b/b1", "c/c1" })
            {
                Directory.CreateDirectory(Path.Combine(folder, name));
            }
            // 1234 bytes, so its Size column must read "1,234".
            File.WriteAllText(Path.Combine(folder, "x.txt"), new string('x', 1234));
            File.WriteAllText(Path.Combine(folder, "y.log"), "y");
            Run("ln", "-s folder " + drives + "/C:");
            // No link is made for Q:, so Q: stands for a drive with no root.
            Run("ln", "-s /dev/shm " + drives + "/R:");
            Environment.CurrentDirectory = drives;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = savedFolder;
            // Runs after the current folder is restored, since the tree being deleted was the
            // current folder.
            Directory.Delete(drives, true);
        }

        private static void Run(string file, string arguments)
        {
            // Waits for exit, so a link exists before the test goes on.
            Process.Start(new ProcessStartInfo(file, arguments) { UseShellExecute = false }).WaitForExit();
        }

        private static string[] Texts(ListView list)
        {
            return list.Items.Cast<ListViewItem>().Select(item => item.Text).ToArray();
        }

        private static string[] Texts(TreeNodeCollection nodes)
        {
            return nodes.Cast<TreeNode>().Select(node => node.Text).ToArray();
        }

        [Fact]
        public void ListFilesListsUpRowFoldersAndFilesWithSizes()
        {
            // 5,000,000,000 bytes needs more than 32 bits, so the Size column only shows it right
            // if both size halves are combined.
            using (FileStream big = File.Create(Path.Combine(folder, "z.bin")))
            {
                big.SetLength(5000000000);
            }
            cFileList list = new cFileList();
            list.ListFiles(folder + "/", "*.*");
            // The up row comes first, then folders, then files, each group sorted by name.
            Assert.Equal(new[] { "Up Dir..", ".a", "b", "c", "x.txt", "y.log", "z.bin" }, Texts(list));
            Assert.Equal(System.Drawing.Color.LightSteelBlue, list.Items[1].ForeColor);
            Assert.NotEqual(System.Drawing.Color.LightSteelBlue, list.Items[2].ForeColor);
            Assert.Equal("1,234", list.Items[4].SubItems[2].Text);
            Assert.Equal("5,000,000,000", list.Items[6].SubItems[2].Text);
            Assert.Equal(3, mVariables.FOLDER_COUNT);
            Assert.Equal(3, mVariables.FILE_COUNT);
        }

        [Fact]
        public void ListFilesPatternFiltersFilesButNotFoldersAndFileCountCountsRows()
        {
            cFileList list = new cFileList();
            // Files must match "*.TXT", so only x.txt stays, yet all three folders are listed.
            // FILE_COUNT counts shown rows, not all files.
            list.ListFiles(folder + "/", "*.TXT");
            Assert.Equal(new[] { "Up Dir..", ".a", "b", "c", "x.txt" }, Texts(list));
            Assert.Equal(3, mVariables.FOLDER_COUNT);
            Assert.Equal(1, mVariables.FILE_COUNT);
        }

        [Fact]
        public void ListFilesAtARootStartsWithRootFolder()
        {
            cFileList list = new cFileList();
            list.ListFiles("/", "*.*");
            Assert.Equal("Root Folder..", list.Items[0].Text);
        }

        [Fact]
        public void AddLogicalDrivesLabelsDrivesByTypeAndSkipsDrivesWithNoRoot()
        {
            cNavigator navigator = new cNavigator();
            TreeNode root = navigator.Nodes.Add("My Computer");
            // Three roots of three chars each. Q: has no link and is left out, while C: and R: get
            // labels by drive type.
            navigator.AddLogicalDrives(root, "C:\\Q:\\R:\\");
            Assert.Equal(new[] { "Local Disk (C:)", "Ram Disk (R:)" }, Texts(root.Nodes));
            Assert.Equal(4, root.Nodes[0].ImageIndex);
        }

        [Fact]
        public void AddRootFoldersAddsSortedFoldersAndGreysHiddenOnes()
        {
            cNavigator navigator = new cNavigator();
            TreeNode root = navigator.Nodes.Add("My Computer");
            // Node texts here are the passed path plus each folder name.
            navigator.AddRootFolders(root, folder + "/");
            Assert.Equal(new[] { folder + "/.a", folder + "/b", folder + "/c" }, Texts(root.Nodes));
            Assert.Equal(System.Drawing.Color.LightSteelBlue, root.Nodes[0].ForeColor);
            Assert.NotEqual(System.Drawing.Color.LightSteelBlue, root.Nodes[1].ForeColor);
        }

        [Fact]
        public void ExpandingANodeFillsItsChildrenOneLevelAheadOnce()
        {
            cNavigator navigator = new cNavigator();
            TreeNode node = navigator.Nodes.Add(folder);
            node.Nodes.Add("b");
            node.Nodes.Add("c");
            // Expand, collapse, expand: the second expand must not add the grandchildren again, so
            // b keeps only b1.
            node.Expand();
            node.Collapse();
            node.Expand();
            Assert.Equal(new[] { "b1" }, Texts(node.Nodes[0].Nodes));
            Assert.Equal(new[] { "c1" }, Texts(node.Nodes[1].Nodes));
        }

        [Fact]
        public void GetUNCExplorerPathTurnsADriveLabelIntoItsDrive()
        {
            Assert.Equal("C:\\", mStrings.GetUNCExplorerPath("My Computer\\Local Disk (C:)"));
            Assert.Equal("C:\\Windows\\", mStrings.GetUNCExplorerPath("My Computer\\Local Disk (C:)\\Windows"));
        }

        [Fact]
        public void GetLogicalDrivesJoinsTheRoots()
        {
            Assert.Equal(string.Concat(Directory.GetLogicalDrives()), mDrives.GetLogicalDrives());
        }

        [Fact]
        public void IsDriveReadyAnswersByTheDriveRoot()
        {
            // C: links to an existing folder, so it is ready ("R"), while Q: has nothing behind it
            // ("N").
            Assert.Equal("R", mDrives.IsDriveReady("C:\\"));
            Assert.Equal("N", mDrives.IsDriveReady("Q:\\"));
        }

        [Fact]
        public void ExecuteApplicationStartsTheFileInItsFolder()
        {
            // The script writes "started" into its working folder, so the file turning up in
            // folder proves lpDirectory was honoured.
            File.WriteAllText(Path.Combine(folder, "run.sh"), "#!/bin/sh\necho done > started\n");
            Run("chmod", "+x " + folder + "/run.sh");
            mProcess.ExecuteApplication(0, folder + "/run.sh", folder);
            // The start is asynchronous, so this polls up to 50 × 100 ms, about five seconds.
            for (int i = 0; i < 50 && !File.Exists(Path.Combine(folder, "started")); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(Path.Combine(folder, "started")));
        }
    }
}
