using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

// tests/run starts the SMTP server on the maildir $MAILDIR and points ALSA's default device at the file $SOUNDFILE.
public class MailAndSoundTests
{
    [Fact]
    public void SendMailDeliversTheMessage()
    {
        string subject = "Bill " + Guid.NewGuid();
        Assert.Equal("Mail Sent Sussecfully!!", new SANHelper().SendMail("to@example.com", "from@example.com", subject, "Amount due: 150 Dr"));
        string mail = Directory.GetFiles(Path.Combine(Environment.GetEnvironmentVariable("MAILDIR"), "new"))
            .Select(File.ReadAllText).Single(m => m.Contains(subject));
        Assert.Contains("From: from@example.com", mail);
        Assert.Contains("To: to@example.com", mail);
        Assert.Contains("Amount due: 150 Dr", mail);
    }

    [Fact]
    public void SendMailToAWrongAddressGivesTheError()
    {
        string answer = new SANHelper().SendMail("not an address", "from@example.com", "Subject", "Body");
        Assert.NotEqual("Mail Sent Sussecfully!!", answer);
        Assert.Contains("e-mail address", answer);
    }

    [Fact]
    public void PlaySoundReachesTheSoundDevice()
    {
        byte[] samples = new byte[4000];
        new Random(1).NextBytes(samples);
        string wav = Path.GetTempFileName();
        using (BinaryWriter w = new BinaryWriter(File.Create(wav)))
        {
            w.Write("RIFF".ToCharArray()); w.Write(36 + samples.Length); w.Write("WAVEfmt ".ToCharArray());
            w.Write(16); w.Write((short)1); w.Write((short)1); w.Write(8000); w.Write(16000); w.Write((short)2); w.Write((short)16);
            w.Write("data".ToCharArray()); w.Write(samples.Length); w.Write(samples);
        }
        string device = Environment.GetEnvironmentVariable("SOUNDFILE");
        SANHelper.PlaySound(wav);
        // Mono closes the device only in the player's finalizer; the pool thread that played it can hold a
        // stale reference until it runs other work, so each round gives the pool some.
        for (int i = 0; i < 50 && !(File.Exists(device) && new FileInfo(device).Length >= samples.Length); i++)
        {
            for (int k = 0; k < 4; k++) ThreadPool.QueueUserWorkItem(_ => Thread.Sleep(20));
            Thread.Sleep(100);
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
        Assert.Equal(samples, File.ReadAllBytes(device));
    }
}
