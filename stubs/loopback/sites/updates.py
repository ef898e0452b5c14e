"""The update server of the online update (OnlineUpdate, https://updates.example/updates/updates.xml).

updates.xml offers --latest (dated today) for the software --software, the id the program asks for:
<assembly name>_<major><minor>_x86|x64 of the running program, in lower case. The installer it names is served
too. A --latest newer than the program's version is an update; --updates-down answers 503 (a connection error).
"""
import datetime

HOSTS = ["updates.example"]
INSTALLER = "/updates/geosuite_setup.exe"


def add_arguments(parser):
    parser.add_argument("--software", default="geosuite_10_x64", help="software id of updates.xml")
    parser.add_argument("--latest", default="0.0.0", help="latest version offered (major.minor.build)")
    parser.add_argument("--updates-down", action="store_true", help="answer 503 on the update server's URLs")


def installer():
    return b"".join(b"GeoSuite setup, block %05d\n" % i for i in range(4096))


def updates_xml(options):
    return f"""<?xml version="1.0" encoding="utf-8"?>
<updates>
  <software id="{options.software}">
    <lastupdate>
      <version>{options.latest}</version>
      <date>{datetime.date.today().isoformat()}</date>
      <news>
        <language id="EN"><item>Version {options.latest}</item></language>
        <language id="DE"><item>Version {options.latest}</item></language>
        <language id="FR"><item>Version {options.latest}</item></language>
      </news>
      <url>https://updates.example{INSTALLER}</url>
      <size>{len(installer())}</size>
    </lastupdate>
  </software>
</updates>
""".encode("utf-8")


def answer(request, options):
    if options.updates_down:
        return 503, "text/plain", b"update server down\n"
    if request.path == "/updates/updates.xml":
        return 200, "text/xml; charset=utf-8", updates_xml(options)
    if request.path == INSTALLER:
        return 200, "application/octet-stream", installer()
    return 404, "text/plain", b"not found\n"
