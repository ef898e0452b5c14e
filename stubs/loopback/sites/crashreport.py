"""The crash report server (CrashReportWindow, https://reports.example/crashreport).

Takes the report the program posts as multipart/form-data (a file part "file") and answers "0" when it was
received; a post without a report is answered "1". Each report received is kept as STATE/crashreports/N.log
(the --state folder of the loopback), so a run can show what came in. --reports-down answers 503.
"""
import email.parser
import email.policy
import os

HOSTS = ["reports.example"]


def add_arguments(parser):
    parser.add_argument("--reports-down", action="store_true", help="answer 503 on the crash report URL")


def report_of(request):
    message = email.parser.BytesParser(policy=email.policy.HTTP).parsebytes(
        b"Content-Type: " + request.headers.get("Content-Type", "").encode() + b"\r\n\r\n" + request.body)
    if not message.is_multipart():
        return None
    for part in message.iter_parts():
        if part.get_param("name", header="content-disposition") == "file":
            return part.get_payload(decode=True)
    return None


def answer(request, options):
    if options.reports_down:
        return 503, "text/plain", b"report server down\n"
    if request.path != "/crashreport" or request.method != "POST":
        return 404, "text/plain", b"not found\n"
    report = report_of(request)
    if not report:
        return 200, "text/plain", b"1"
    folder = os.path.join(options.state, "crashreports")
    os.makedirs(folder, exist_ok=True)
    with open(os.path.join(folder, "%d.log" % len(os.listdir(folder))), "wb") as f:
        f.write(report)
    return 200, "text/plain", b"0"
