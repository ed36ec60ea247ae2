#!/usr/bin/env bash
# The start command: installs what is missing, starts the database and the stand-ins of outside servers, builds,
# then runs the host in the foreground. Ctrl+C stops the host and the stand-ins.
set -e
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
RUN="$ROOT/.run"
bash "$ROOT/scripts/setup.sh"
bash "$ROOT/db/start.sh"
dotnet build "$ROOT/SOLRANEX.csproj" -c Release -o "$RUN/host"
dotnet build "$ROOT/stubs/UpgSms/UpgSms.csproj" -c Release -o "$RUN/stubs/UpgSms"
dotnet build "$ROOT/stubs/SmtpReceiver/SmtpReceiver.csproj" -c Release -o "$RUN/stubs/SmtpReceiver"
dotnet build "$ROOT/stubs/Pwms/Pwms.csproj" -c Release -o "$RUN/stubs/Pwms"
dotnet build "$ROOT/stubs/Push/Push.csproj" -c Release -o "$RUN/stubs/Push"
dotnet build "$ROOT/stubs/Npg/Npg.csproj" -c Release -o "$RUN/stubs/Npg"
dotnet build "$ROOT/stubs/BraroniaTokenization/BraroniaTokenization.csproj" -c Release -o "$RUN/stubs/BraroniaTokenization"
dotnet build "$ROOT/stubs/InvoiceCloud/InvoiceCloud.csproj" -c Release -o "$RUN/stubs/InvoiceCloud"
# the hosts of the terminal jobs: card switch (ISO 8583), MPGS gateway, AlleRio, BEE billers
for stub in CardHost Mpgs AlleRio Bee; do
    dotnet build "$ROOT/stubs/$stub/$stub.csproj" -c Release -o "$RUN/stubs/$stub"
done

pids=()
trap 'kill "${pids[@]}" 2>/dev/null || true' EXIT
mono "$RUN/stubs/UpgSms/UpgSms.exe" http://127.0.0.1:8091/SMS.svc "$RUN/sms-outbox.jsonl" & pids+=($!)
mono "$RUN/stubs/SmtpReceiver/SmtpReceiver.exe" 127.0.0.1 2525 "$RUN/mail" & pids+=($!)
mono "$RUN/stubs/Pwms/Pwms.exe" http://127.0.0.1:8092/pwms/ "$RUN/pwms-journal.jsonl" S0lr4n3x-PWMS-s3cr3t "$RUN/pwms-wallets.json" & pids+=($!)
mono "$RUN/stubs/Push/Push.exe" http://127.0.0.1:8095/fcm/send/ "$RUN/push-outbox.jsonl" & pids+=($!)
mono "$RUN/stubs/Npg/Npg.exe" 127.0.0.1 8096 "$RUN/npg-journal.jsonl" & pids+=($!)
mono "$RUN/stubs/BraroniaTokenization/BraroniaTokenization.exe" http://127.0.0.1:8093/braronia/ & pids+=($!)
mono "$RUN/stubs/InvoiceCloud/InvoiceCloud.exe" http://127.0.0.1:8094/invoicecloud/ S0lr4n3x-INV-s3cr3t & pids+=($!)
mono "$RUN/stubs/CardHost/CardHost.exe" 127.0.0.1 8100 & pids+=($!)
mono "$RUN/stubs/Mpgs/Mpgs.exe" http://127.0.0.1:8099/ & pids+=($!)
mono "$RUN/stubs/AlleRio/AlleRio.exe" http://127.0.0.1:8097/allerio/ & pids+=($!)
mono "$RUN/stubs/Bee/Bee.exe" 127.0.0.1 8098 & pids+=($!)

cd "$ROOT"
mono "$RUN/host/SOLRANEX.exe"
