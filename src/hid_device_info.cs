/*
 * Mirrors a native HID device record for interop marshaling.
 */
using System;
using System.Runtime.InteropServices;

internal struct hid_device_info
{
  /// <summary>
  /// The path is a narrow string, while the serial, manufacturer and product are wide strings.
  /// </summary>
  [MarshalAs(UnmanagedType.LPStr)]
  public string path;

  public ushort vendor_id;

  public ushort product_id;

  [MarshalAs(UnmanagedType.LPWStr)]
  public string serial_number;

  public ushort release_number;

  [MarshalAs(UnmanagedType.LPWStr)]
  public string manufacturer_string;

  [MarshalAs(UnmanagedType.LPWStr)]
  public string product_string;

  public ushort usage_page;

  public ushort usage;

  public int interface_number;

  /// <summary>
  /// Raw pointer to the next record in the native list, left unmarshaled.
  /// </summary>
  public IntPtr next;
}
