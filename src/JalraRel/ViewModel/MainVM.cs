/*
 * Runs a USB firmware updater view. A 500 ms dispatcher timer looks for a device by
 * application-mode or loader-mode VID/PID, and identifies a loader-mode device by asking for its
 * firmware info and matching the reported part number against package folders under
 * App.TempFolder. The Start command runs the upgrade on a worker thread: it switches an
 * application-mode device to the loader, reconnects, streams the package's hex image in numbered
 * 65-byte packets with per-packet and final checksums, then sends an end command. Loader exchanges
 * share packNo, which SyncPackNo resets and most writes and matched replies advance, along with
 * devicePath, currentDeviceInfo and finalChecksum, which earlier steps must fill before
 * StartUpgradeFW. UICurrentStatus carries progress to the view, and setting it to NORMAL restarts
 * polling.
 */
using GlobalClass;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using NorsatiaLib;
using JalraRel.Base;

namespace JalraRel.ViewModel
{
    class MainVM : NotifyPropertyBase
    {
        /// <summary>
        /// Application-mode IDs kept as hex strings; every search parses them with
        /// Convert.ToInt32(value, 16), so "0410" becomes 1040.
        /// </summary>
        List<APDeviceInfo> APROM_USB_LIST { get; } = new List<APDeviceInfo>()
        {
            new APDeviceInfo(){ DeviceNo=0, VID="0410", PID="1A16"}
        };

        List<LDDeviceInfo> LDROM_USB_LIST { get; } = new List<LDDeviceInfo>()
        {
            new LDDeviceInfo(){  VID="0410", PID="1A17" }
        };

        /// <summary>
        /// Filled once per instance from the subfolders present when the view model is built.
        /// </summary>
        List<FtpDeviceInfo> FTP_LIST { get; } = GetOfflineData();

        /// <summary>
        /// Each tick stops this timer first, so a slow USB scan never overlaps the next tick.
        /// </summary>
        DispatcherTimer Search_USB_Timer = new DispatcherTimer() { Interval = TimeSpan.FromMilliseconds(500) };
        USBDeivce usbDeivce = new USBDeivce();
        NorsatiaFTP norsatiaFTP = new NorsatiaFTP();
        string devicePath;
        string finalChecksum;
        string aCodeFileName;
        /// <summary>
        /// Packet sequence number shared by every loader exchange; a command goes out as n, its
        /// reply must carry n+1, and the next command uses n+2.
        /// </summary>
        int packNo;

        bool isPS3;
        /// <summary>
        /// A process name containing "beta" in any case switches to BetaCustomer.txt and
        /// ROM1_Beta.hex.
        /// </summary>
        bool isBeta = System.Diagnostics.Process.GetCurrentProcess().ProcessName.ToLower().Contains("beta");

        FtpDeviceInfo currentDeviceInfo;

        string _windowsTitle = "BRIVERIA NORSATIA USB漁夫";
        public string WindowsTitle { get { return _windowsTitle; } set { if (_windowsTitle != value) SetProperty(ref _windowsTitle, value, "WindowsTitle"); } }

        string _promptText;
        public string PromptText { get { return _promptText; } set { if (_promptText != value) SetProperty(ref _promptText, value, "PromptText"); } }

        string _latestVerion;
        public string LatestVersion { get { return _latestVerion; } set { if (_latestVerion != value) SetProperty(ref _latestVerion, value, "LatestVersion"); } }

        string _deviceName;
        public string DeviceName { get { return _deviceName; } set { SetProperty(ref _deviceName, value, "DeviceName"); } }

        string _currentVersion;
        public string CurrentVersion { get { return _currentVersion; } set { if (_currentVersion != value) SetProperty(ref _currentVersion, value, "CurrentVersion"); } }

        UIStatus _uiCurrectStatus;
        /// <summary>
        /// The switch sits outside the inequality check, so setting NORMAL restarts polling and
        /// resets the prompt even when the status is already NORMAL.
        /// </summary>
        public UIStatus UICurrentStatus { get { return _uiCurrectStatus; } set { if (_uiCurrectStatus != value) SetProperty(ref _uiCurrectStatus, value, "UICurrentStatus"); switch (_uiCurrectStatus) { case UIStatus.NORMAL: Search_USB_Timer.Start(); PromptText = "請接上USB裝置"; break; } } }

        public MainVM()
        {
            Search_USB_Timer.Tick += Search_USB_Timer_Tick; 
            // The handler is attached first because setting NORMAL starts the timer.
            UICurrentStatus = UIStatus.NORMAL;
        }

        public ICommand ButtonStart => new ReplyCommand(async (x) =>
        {
            // RunUpgradeFW runs on a thread-pool thread, which is why it and its callees change
            // UICurrentStatus through Application.Current.Dispatcher.Invoke.
            UICurrentStatus = await Task.Run(() => RunUpgradeFW()) ? UIStatus.UPGRADE_FW_FINISH : UIStatus.UPGRADE_FW_FAILED;
        });

        public ICommand ButtonConfirm => new ReplyCommand((x) =>
        {
            UICurrentStatus = UIStatus.NORMAL;
        });


        void Search_USB_Timer_Tick(object sender, EventArgs e)
        {
            // The timer is restarted at the end only when no known device was found; after
            // DEVICE_PLUG it stays stopped until the status returns to NORMAL.
            Search_USB_Timer.Stop();

            //找AP Mode USB
            foreach (var item in APROM_USB_LIST)
            {
                // Application-mode devices need no identification here; RunUpgradeFW identifies
                // them after switching them to the loader.
                var usbpath = usbDeivce.Get_USB_Device(Convert.ToInt32(item.VID, 16), Convert.ToInt32(item.PID, 16));
                if (usbpath != null)
                {
                    devicePath = usbpath;
                    UICurrentStatus = UIStatus.DEVICE_PLUG;
                    return;
                }   
            }

            //找LD Mode USB
            foreach (var item in LDROM_USB_LIST)
            {
                var usbpath = usbDeivce.Get_USB_Device(Convert.ToInt32(item.VID, 16), Convert.ToInt32(item.PID, 16));
                if (usbpath != null)
                {
                    devicePath = usbpath;

                    // IdentifyDevice talks to the device from this tick, so the exchange runs on
                    // the dispatcher thread.
                    if (!IdentifyDevice()) { return; }

                    // A loader device whose part number matches no package leaves
                    // currentDeviceInfo null, so the search goes on and polling resumes.
                    if (currentDeviceInfo != null)
                    {
                        UICurrentStatus = UIStatus.DEVICE_PLUG;
                        return;
                    }
                }
            }

            Search_USB_Timer.Start();
        }

        /// <summary>
        /// Identifies the loader-mode device at devicePath: currentDeviceInfo becomes the package
        /// whose part number it reports, or null, and a match reads that package's description.
        /// Returns false only when the numbering cannot be synced or the info request gets no
        /// reply.
        /// </summary>
        bool IdentifyDevice()
        {
            // Resetting to 0 leaves packNo at 2, so GetFWInfo sends 2, expects a reply numbered 3
            // and leaves packNo at 4.
            if (!SyncPackNo(0)) { return false; }

            // Cleared so a device with no matching package cannot keep the previous device's
            // entry.
            currentDeviceInfo = null;

            byte[] fwInfo = GetFWInfo();

            if (fwInfo == null) { return false; }

            // The first entry that matches wins; both sides are trimmed and lowercased, and for
            // each entry the part number at reply offset 25 is tried before offset 9.
            foreach (var ftpItem in FTP_LIST)
            {
                //V3.x型號+韌體
                if (Encoding.Default.GetString(fwInfo.SubArray(25, ftpItem.PartNumber.Length)).Trim().ToLower() == ftpItem.PartNumber.Trim().ToLower())
                {
                    currentDeviceInfo = ftpItem;
                    // Only the offset-25 layout carries version bytes, read from reply bytes 45 to
                    // 48.
                    CurrentVersion = Get_FW_Version(fwInfo);
                    break;
                }
                else if (Encoding.Default.GetString(fwInfo.SubArray(9, ftpItem.PartNumber.Length)).Trim().ToLower() == ftpItem.PartNumber.Trim().ToLower())
                {
                    //V2.x型號
                    currentDeviceInfo = ftpItem;
                    CurrentVersion = null;
                    break;
                }
            }

            if (currentDeviceInfo != null)
            {
                // Reads the target version, checksum and display name from the matched package's
                // customer file.
                GetLastVersion();
            }
            return true;
        }

        void GetLastVersion()
        {
            // Any exception is swallowed, so a missing file or field leaves earlier values in
            // place; with "version" found but "checksum" absent, LatestVersion is updated while
            // finalChecksum keeps its old value.
            try
            {
                // The whole file is split on commas and empty fields dropped, so
                // "Model,version=1.2,checksum=AB12" gives three fields.
                List<string> Lists = (File.ReadAllText(isBeta ? currentDeviceInfo.FtpBetaFile : currentDeviceInfo.FtpFile).Split(',')).Where(x => (!string.IsNullOrEmpty(x))).ToList();
                // The text after the first "=" is used, so "version=1.2" gives "v1.2".
                LatestVersion = "v" + Lists.Find(x => (x.ToLower().StartsWith("version"))).Split('=')[1];
                finalChecksum = Lists.Find(x => (x.ToLower().StartsWith("checksum"))).Split('=')[1].Trim();
                // The first field is the display name unless it starts with "platform" or "v3.x";
                // for the example above DeviceName becomes "Model".
                DeviceName = (Lists[0].ToLower().StartsWith("platform") || Lists[0].ToLower().StartsWith("v3.x")) ? null : Lists[0];
            }
            catch
            {
            }
        }

        /// <summary>
        /// Takes the first line not starting with "//" as comma-separated fields: index 2 is the
        /// checksum and index 3 the image path relative to the FTP root.
        /// </summary>
        bool FtpFileDownload()
        {
            string ftpfile = isBeta ? currentDeviceInfo.FtpBetaFile : currentDeviceInfo.FtpFile;
            string[] fields = File.ReadAllLines(ftpfile).FirstOrDefault(x => !x.StartsWith("//")).Split(',');
            // Invoked on the dispatcher because this runs off the UI thread.
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                UICurrentStatus = UIStatus.FTP_DOWNLOAD;
            }));

            finalChecksum = fields[2];
            aCodeFileName = Path.GetFileName(fields[3]);
            // A file already in the temp folder is reused; only when it is absent is it fetched
            // from FTP_URL plus the path's directory part.
            if (!File.Exists(App.TempFolder + "\\" + aCodeFileName) && !norsatiaFTP.GetFile(App.TempFolder, Properties.Resources.FTP_URL + "/" + Path.GetDirectoryName(fields[3]), aCodeFileName))
            {
                return false;
            }
            return true;
        }

        byte[] GetFWInfo()
        {
            // Report byte 1 holds the command, byte 5 the low byte of packNo; the reply must carry
            // packNo + 1.
            if (usbDeivce.Open(devicePath))
            {
                byte[] wBuf = new byte[65];
                wBuf[1] = 0xA6;
                wBuf[5] = (byte)(packNo);
                wBuf[9] = 0x5A;
                wBuf[10] = 0x50;

                if (usbDeivce.WriteByte(wBuf))
                {
                    packNo++;
                    byte[] rBuf = ReadCheckPackNo(packNo);
                    // Advanced even when no reply came, keeping the numbering in step with the
                    // send/reply pairs.
                    packNo++;
                    usbDeivce.Close();
                    return rBuf;
                }
                usbDeivce.Close();
            }
            return null;
        }

        string Get_FW_Version(byte[] buf)
        {
            // Byte 48 is printed first and byte 45 last.
            byte H1 = buf[48];
            byte H2 = buf[47];
            byte H3 = buf[46];
            byte H4 = buf[45];


            // All-0xFF and all-zero version bytes both mean no version is shown.
            if (((H1 == 0xFF) && (H2 == 0xFF) && (H3 == 0xFF) && (H4 == 0xFF))
                || ((H1 == 0x00) && (H2 == 0x00) && (H3 == 0x00) && (H4 == 0x00)))
            {
                return null;
            }

            if (H4 != 0x00)
            {
                return string.Format("v{0}.{1}.{2}.{3}", H1, H2, H3, H4);
            }
            else if ((H3 != 0x00) && (H4 == 0x00))
            {
                return string.Format("v{0}.{1}.{2}", H1, H2, H3);
            }

            return string.Format("v{0}.{1}", H1, H2);
        }

        static List<FtpDeviceInfo> GetOfflineData()
        {
            var infoLists = new List<FtpDeviceInfo>();
            // Each subfolder of the temp folder is one package; its folder name is the part number
            // matched against the device reply.
            var root = Directory.GetDirectories(App.TempFolder);

            root.ToList().ForEach(x =>
            {
                var data = new DirectoryInfo(x);

                infoLists.Add(new FtpDeviceInfo()
                {
                    PartNumber = data.Name,
                    FtpRoot = x,
                    FtpFile = x + "\\" + "Customer.txt",
                    FtpBetaFile = x + "\\" + "BetaCustomer.txt"
                });
            });

            return infoLists;
        }

        bool RunUpgradeFW()
        {
            Application.Current.Dispatcher.Invoke(new Action(() =>
            {
                UICurrentStatus = UIStatus.UPGRADE_FW;
            }));


            // 100 retries means up to 101 scans with 20 ms pauses, about two seconds.
            bool fromAPROM = Connect_To_APROM(100);
            if (fromAPROM)
            {
                // A device in application mode must first be told to restart into the loader,
                // whose IDs are then polled below.
                if (!Change_To_LDROM())
                {
                    MessageBox.Show("裝置非韌體2.0以上版本，請先升級為APROM最新版本");
                    return false;
                }
            }


            // Also covers a device that was already in loader mode when Start was pressed.
            if (!Connect_To_LDROM(100))
            {
                MessageBox.Show("失去與裝置連線，請拔掉裝置後重插一次");
                return false;
            }

            // Only the loader-mode search of the tick identifies a device, so one switched here
            // from application mode is matched against the packages now.
            if (fromAPROM && (!IdentifyDevice() || currentDeviceInfo == null))
            {
                return false;
            }

            // Needs currentDeviceInfo and finalChecksum, filled by IdentifyDevice and
            // GetLastVersion.
            if (!StartUpgradeFW())
            {
                MessageBox.Show("無法更新，請先換一台主機或更換一組LINK線再試一次");
                return false;
            }

            // Tells the loader the transfer is complete, using the packNo left by the final
            // packet.
            EndUpgradeFW();
            return true;
        }


        bool Connect_To_APROM(int retry)
        {
            int count = 0;

            while (true)
            {
                foreach (var item in APROM_USB_LIST)
                {
                    string usbPath = usbDeivce.Get_USB_Device(Convert.ToInt32(item.VID, 16), Convert.ToInt32(item.PID, 16));

                    if (!string.IsNullOrEmpty(usbPath))
                    {
                        devicePath = usbPath;
                        // isPS3 is true only when the matching entry has this VID and PID; it
                        // picks the report size in Change_To_LDROM.
                        isPS3 = ((item.VID.ToLower() == "04d8") && (item.PID.ToLower() == "fa05"));
                        return true;
                    }
                }

                count++;
                // The count rises after each full scan, so false comes after retry + 1 scans.
                if (count > retry)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(20);
            }
        }

        bool Connect_To_LDROM(int retry)
        {
            int count = 0;

            while (true)
            {
                foreach (var item in LDROM_USB_LIST)
                {
                    string usbPath = usbDeivce.Get_USB_Device(Convert.ToInt32(item.VID, 16), Convert.ToInt32(item.PID, 16));

                    if (usbPath != null)
                    {
                        devicePath = usbPath;
                        return true;
                    }

                }

                count++;

                if (count > retry)
                {
                    return false;
                }
                System.Threading.Thread.Sleep(20);
            }
        }

        bool StartUpgradeFW()
        {
            // Restarts numbering so the image transfer begins at packet 2.
            SyncPackNo(0);

            if (usbDeivce.Open(devicePath))
            {
                int process = 0;

                // The beta image is taken from the same package folder as the customer file.
                byte[] file = ReadHexFile(isBeta ? currentDeviceInfo.FtpRoot + "\\ROM1_Beta.hex" : currentDeviceInfo.FtpRoot + "\\ROM1.hex");

                if (file == null) { usbDeivce.Close(); return false; }

                // remaining counts image bytes not yet sent, and substep is the offset of the next
                // one. For a 200-byte image the counts go 152, 96, 40 and then -16, which ends the
                // loop after the fourth packet.
                int remaining = file.Length;
                int substep = 0;
                int process_temp = 0;


                while (true)
                {
                    byte[] wBuffer = new byte[65];

                    Array.Clear(wBuffer, 0, wBuffer.Length);

                    if (substep == 0)
                    {
                        // The first packet holds command 0xA0, packNo as two little-endian bytes,
                        // the image length as three bytes and the first 48 image bytes at 17..64;
                        // a 70000-byte image (0x011170) gives length bytes 0x70, 0x11, 0x01.
                        wBuffer[1] = 0xA0;
                        wBuffer[5] = (byte)(packNo % 256);
                        wBuffer[6] = (byte)(packNo / 256);
                        wBuffer[13] = (byte)(file.Length % 256);
                        wBuffer[14] = (byte)(file.Length / 256);
                        wBuffer[15] = (byte)(file.Length / 65536);
                        Array.Copy(file.SubArray(0, 48), 0, wBuffer, 17, 48);
                        remaining -= 48;
                        substep += 48;
                    }
                    else
                    {
                        // The last short packet copies only the bytes left and leaves the rest of
                        // the 56-byte data area zero; subtracting a full 56 drives remaining to
                        // zero or below, which marks it as last.
                        if (remaining < 56)
                        {
                            wBuffer[5] = (byte)(packNo % 256);
                            wBuffer[6] = (byte)(packNo / 256);
                            Array.Copy(file.SubArray(substep, remaining), 0, wBuffer, 9, remaining);
                            remaining -= 56;
                            substep += 56;
                        }
                        else
                        {
                            wBuffer[5] = (byte)(packNo % 256);
                            wBuffer[6] = (byte)(packNo / 256);
                            Array.Copy(file.SubArray(substep, 56), 0, wBuffer, 9, 56);
                            remaining -= 56;
                            substep += 56;
                        }
                    }

                    // Any break below closes the device and returns false.
                    if (!usbDeivce.WriteByte(wBuffer)) { break; }

                    //Log
                    Log(wBuffer);
                    packNo++;

                    // The reply must carry the number just advanced to; a missing reply ends the
                    // transfer.
                    byte[] rBuffer = ReadCheckPackNo(packNo);

                    if (rBuffer == null) { break; }

                    if (remaining <= 0)
                    {
                        // After the last packet the reply's bytes 9 and 10 hold a 16-bit
                        // little-endian checksum of the whole image, compared with finalChecksum
                        // parsed as hex.
                        int checksum = (rBuffer[9]) + (rBuffer[10] << 8);

                        if (checksum != Convert.ToInt32(finalChecksum, 16))
                        {
                            MessageBox.Show("final check sum error! 1st=" + checksum.ToString("X4") + ".2nd=" + finalChecksum + ".", WindowsTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                            break;
                        }
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            UICurrentStatus = UIStatus.UPGRADE_FW_ING_20;
                        }));

                        packNo++;
                        usbDeivce.Close();
                        return true;
                    }

                    // Every packet except the last is checked by ConfirmChecksum.
                    if (!ConfirmChecksum(wBuffer, rBuffer))
                    {
                        MessageBox.Show("Checksum failed. Please try again!", WindowsTitle, MessageBoxButton.OK, MessageBoxImage.Hand);
                        break;
                    }

                    // Skips the reply's number so the next packet gets a fresh one.
                    packNo++;

                    // Integer steps from 0 to 20; for a 200-byte image the first three packets
                    // give 4, 10 and 16, and the fourth is the last, ending with
                    // UPGRADE_FW_ING_20.
                    process = (substep * 20 / file.Length);


                    //bar
                    if (process_temp != process)
                    {
                        process_temp = process;
                        Application.Current.Dispatcher.Invoke(new Action(() =>
                        {
                            // The steps follow UPGRADE_FW_ING in UIStatus, so this mapping
                            // depends on its order.
                            UICurrentStatus = UIStatus.UPGRADE_FW_ING + process;
                        }));
                    }
                }
                usbDeivce.Close();
                return false;
            }
            else
            {
                usbDeivce.Close();
                return false;
            }

            
        }

        bool EndUpgradeFW()
        {
            if (!usbDeivce.Open(devicePath))
            {
                return false;
            }

            byte[] wBuffer = new byte[65];

            // Command 0xAB; no reply is awaited.
            wBuffer[1] = 0xAB;
            wBuffer[5] = (byte)(packNo % 256);
            wBuffer[6] = (byte)(packNo / 256);

            bool result = usbDeivce.WriteByte(wBuffer);
            usbDeivce.Close();

            return result;
        }

        bool SyncPackNo(int PackNo)
        {
            if (usbDeivce.Open(devicePath))
            {
                // The given number is used for this command, and on success packNo ends at PackNo
                // + 2.
                packNo = PackNo;
                byte[] wBuffer = new byte[65];
                wBuffer[1] = 0xA4;
                wBuffer[5] = (byte)(packNo);
                wBuffer[9] = (byte)(packNo);

                if (usbDeivce.WriteByte(wBuffer))
                {
                    packNo++;
                    if (ReadCheckPackNo(packNo) != null)
                    {
                        packNo++;
                        usbDeivce.Close();
                        return true;
                    }
                }
            }

            usbDeivce.Close();
            return false;
        }

        bool ConfirmChecksum(byte[] wBuffer, byte[] rBuffer)
        {

            int sum = 0;

            // Every byte counts, including byte 0 and the zero padding; 65 bytes of at most 255
            // sum to at most 16575, within the 16-bit reply field.
            foreach (var item in wBuffer)
            {
                sum += item;
            }
            // The device's sum of the packet is little-endian in reply bytes 1 and 2.
            int rec_Checksum = rBuffer[1] + rBuffer[2] * 256;

            if (sum == rec_Checksum)
            {
                return true;
            }

            return false;
        }

        byte[] ReadCheckPackNo(int PackNo)
        {
            int count = 0;


            do
            {
                byte[] buffer = usbDeivce.ReadByte();

                if (buffer == null) //no return package
                {
                    count++;
                }
                else
                {
                    // Replies carry a 24-bit little-endian number in bytes 5 to 7; one with
                    // another number is dropped and counts as a failed read.
                    if (buffer[5] + buffer[6] * 256 + buffer[7] * 65536 == PackNo)
                    {
                        return buffer;
                    }
                    else
                    {
                        //Error
                        count++;
                    }
                }
            } while (count <= 500);

            // Null after 501 reads that were empty or had the wrong number.
            return null;
        }

        byte[] ReadHexFile(string filePath)
        {
            if (!File.Exists(filePath))
            {
                return null;
            }

            // Reads Intel HEX text: characters 7 and 8 are the record type, and only type 00 data
            // records are kept.
            IEnumerable<byte[]> data = File.ReadLines(filePath)
                                        .Where(x => (x[7] == '0')
                                               && (x[8] == '0')
                                        )
                                        .Select(x =>
                                        {
                                            // Drops the colon, byte count, address and type (nine
                                            // characters) and the two-character record checksum,
                                            // so a line with count 10 gives 16 data bytes.
                                            var temp = x.Remove(0, 9);
                                            return temp.Remove(temp.Length - 2, 2).StringToByteArrayFastest();
                                        });

            byte[] bin = new byte[0];

            // Records are joined in file order and their addresses ignored, so the image is the
            // data bytes back to back.
            foreach (var item in data)
            {
                bin = bin.Concat(item).ToArray();
            }

            return bin;
        }

        void Log(byte[] data)
        {
            var loger = new StringBuilder();

            // Two hex digits and a space per byte, an extra space after every 8 bytes, a wide gap
            // after every 16 and a line break after every 32.
            for (int i = 0; i < data.Length; i++)
            {
                loger.Append(data[i].ToString("X2") + " ");

                if (((i + 1) % 8) == 0)
                {
                    loger.Append(" ");
                }

                if (((i + 1) % 16) == 0)
                {
                    loger.Append("        "); //add scroll blank
                }

                if (((i + 1) % 32) == 0)
                {
                    loger.Append(Environment.NewLine); //隔行
                }
            }
        }

        bool Change_To_LDROM()
        {
            if (!usbDeivce.Open(devicePath))
            {
                return false;
            }

            // The report is 49 bytes with first byte 0x01 when isPS3, otherwise 32 bytes with
            // 0x05; bytes 1 to 6 are the same for both.
            byte[] wBuffer = new byte[isPS3 ? 49 : 32];
            wBuffer[0] = (byte)(isPS3 ? 0x01 : 0x05);
            wBuffer[1] = 0x06;
            wBuffer[2] = 0x04;
            wBuffer[3] = 0x89;
            wBuffer[4] = 0x66;
            wBuffer[5] = 0x57;
            wBuffer[6] = 0x4F;

            bool result = usbDeivce.WriteByte(wBuffer);
            usbDeivce.Close();
            return (result);
        }
    }
}
