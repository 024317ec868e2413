// Stands in for the PD measuring device on a serial port; it is not the device's firmware.
// dotnet run --project stubs/PdDevice -- PORT opens PORT at 115200 baud. On 'S' it streams one
// cycle record every 20 ms, on 'E' it stops and waits for the next 'S'. A record has the layout
// of one cycle of the newest old-format recordings, little-endian: UInt16 passed cycles, UInt16
// voltage (raw), UInt16 unused, UInt16 number of pulses, eight UInt16 unused, then for each pulse
// UInt16 q and UInt16 phi.
using System.IO.Ports;

if (args.Length < 1)
{
    Console.WriteLine("usage: PdDevice PORT");
    return 1;
}

const int CyclesPerRamp = 3000;   // 60 s up and down again
const double PeakVoltage = 200;   // raw; 20 kV with the calibration factor 0.1
const double Inception = 80;      // raw; 8 kV

var port = new SerialPort(args[0], 115200);
port.Open();
Console.WriteLine($"PdDevice on {args[0]}: 'S' starts, 'E' ends streaming");

var random = new Random();
bool streaming = false;
int cycle = 0;
var commands = new Thread(() =>
{
    while (true)
    {
        int command = port.ReadByte();
        if (command == 'S') { cycle = 0; streaming = true; Console.WriteLine("start"); }
        else if (command == 'E') { streaming = false; Console.WriteLine("end"); }
    }
}) { IsBackground = true };
commands.Start();

while (true)
{
    Thread.Sleep(20);
    if (!streaming)
        continue;

    // A triangle that rises from 0 to the peak and falls again.
    int t = cycle % CyclesPerRamp;
    double voltage = PeakVoltage * (1 - Math.Abs(t - CyclesPerRamp / 2.0) / (CyclesPerRamp / 2.0));
    cycle++;

    // Above the inception level, more and larger pulses as the voltage grows, near the
    // voltage's peaks at 90 and 270 degrees.
    var pulses = new List<(ushort q, ushort phi)>();
    if (voltage > Inception)
    {
        double over = (voltage - Inception) / (PeakVoltage - Inception);
        int count = random.Next((int)(20 * over) + 1);
        for (int i = 0; i < count; i++)
        {
            double peak = random.Next(2) == 0 ? 16384 : 49152;
            double phi = peak + 4000 * (random.NextDouble() + random.NextDouble() - 1);
            double q = 1000 + 3000 * over * random.NextDouble();
            pulses.Add(((ushort)Math.Min(q, 4095), (ushort)phi));
        }
    }

    var record = new MemoryStream();
    var writer = new BinaryWriter(record);
    writer.Write((ushort)1);
    writer.Write((ushort)voltage);
    writer.Write((ushort)0);
    writer.Write((ushort)pulses.Count);
    for (int i = 0; i < 8; i++)
        writer.Write((ushort)0);
    foreach (var (q, phi) in pulses)
    {
        writer.Write(q);
        writer.Write(phi);
    }
    if (streaming)
        port.Write(record.ToArray(), 0, (int)record.Length);
}
