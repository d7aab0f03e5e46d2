/*
 * Per-node data: node kind, base icon index and target path.
 */
using System;

namespace Sellania.GuiControls
{
  class NodeTag
  {
    public int Type { get; set; }
    public int ImageIndex { get; set; }
    public String TargetPath { get; set; }
  }
}
