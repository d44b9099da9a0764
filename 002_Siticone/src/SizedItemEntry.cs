/*
 * Pairs any object with a System.Drawing size and a flag; callers read and write the public fields
 * directly.
 */
using System.IO.Compression;
using System.Security.Cryptography;
using System.Drawing.Imaging;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection.Emit;
using System.Management;
using System.Drawing;
using System.ComponentModel.Design.Serialization;

class SizedItemEntry
{
    public object Item;
    public Size Size;
    /// <summary>
    /// Starts false in a new entry, while Size starts at zero width and height and Item starts
    /// null.
    /// </summary>
    public bool IsSet;
}
