using System.Linq;
using System.Windows.Forms;

namespace Extensions.TreeViewCollection
{
    public static class TreeNodeCollectionUtils
    {
        /// <summary>
        /// FullPath joins node texts with the owning TreeView's PathSeparator, so fullPath must use
        /// that separator. An empty collection yields null.
        /// </summary>
        public static TreeNode FindTreeNodeByFullPath(this TreeNodeCollection collection, string fullPath, System.StringComparison comparison = System.StringComparison.InvariantCultureIgnoreCase)
        {
            // First, check if the current node matches the full path.
            TreeNode foundNode = collection.Cast<TreeNode>().FirstOrDefault(tn => string.Equals(tn.FullPath, fullPath, comparison));

            if (foundNode == null)
            {
                // If not found at the current level, recursively search all child nodes.
                foreach (TreeNode child in collection.Cast<TreeNode>())
                {
                    // A match under an earlier child wins, since each subtree is searched fully
                    // before the next sibling.
                    foundNode = FindTreeNodeByFullPath(child.Nodes, fullPath, comparison);
                    if (foundNode != null)
                    {
                        break; // Stop searching once the node is found.
                    }
                }
            }

            return foundNode; // Return the found node or null.
        }
    }
}
