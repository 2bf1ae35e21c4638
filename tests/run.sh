set -e
d=$(mktemp -d)
dotnet build src -o $d
cd $d
sed -i 's/"60"/"1"/' Config/AutoReport.json
run() { timeout -s TERM 5 dotnet ScadaAutoReportWkr.dll >log || :; }
run
grep -q "Auto Report is started successfully" log
grep -q "Auto Report is stopped" log
grep -qx "1;20.5;21;21.5" Reports/*
[ $(ls Reports | wc -l) -gt 1 ]
rm Config/Channels.csv
run
grep -q "Auto Report is started with errors" log
echo "2 passed, 0 failed"
